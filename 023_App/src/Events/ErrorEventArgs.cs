/*
 * Event arguments carrying one ErrorInfo; TcpLineClient raises ErrorOccurred with one built around
 * each exception it catches, and handlers read it through GetErrorInfo.
 */
using System;
using ErrorModel;

namespace Events
{
    class ErrorEventArgs : EventArgs
    {
        private ErrorInfo errorInfo;

        public ErrorEventArgs(ErrorInfo value)
        {
            SetErrorInfo(value);
        }

        public ErrorInfo GetErrorInfo()
        {
            return errorInfo;
        }

        private void SetErrorInfo(ErrorInfo value)
        {
            errorInfo = value;
        }
    }
}
