using System;

namespace NativeErrors
{
    /// <summary>
    /// A call into ADAPI that failed; the provider reports its message alone.
    /// </summary>
    internal class NativeException : Exception
    {
        public NativeException(string message) : base(message)
        {
        }
    }
}
