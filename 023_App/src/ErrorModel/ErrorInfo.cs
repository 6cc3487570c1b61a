/*
 * Wraps one Exception, set only through the constructor, so the client's ErrorOccurred handlers
 * receive each caught error inside an ErrorInfo.
 */
using System;

namespace ErrorModel
{
    class ErrorInfo
    {
        private Exception exception;

        public ErrorInfo(Exception value)
        {
            SetException(value);
        }

        public Exception GetException()
        {
            return exception;
        }

        private void SetException(Exception value)
        {
            exception = value;
        }
   }
}
