using System;

namespace DrameTix.File
{
    public delegate void DefragmentCancelEventHandler(DefragmentCancelEventArgs e);

    /// <summary>
    /// Raised before each series is defragmented; setting Cancel stops the defragmentation and
    /// leaves the file as it was.
    /// </summary>
    public class DefragmentCancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
