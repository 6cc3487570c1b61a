namespace Callbacks
{
    /// <summary>
    /// A call that a worker thread hands to the window's thread with its arguments.
    /// </summary>
    internal delegate void ArgsCallback(params object[] args);
}
