/*
 * Pairs an exception with a description. Message returns that description, and both values stay
 * fixed once the constructor stores them.
 */
using System;

namespace ErrorDetails
{
    class ErrorInfo
    {
        private Exception exception;
        private string description;

        public ErrorInfo(Exception exception, string description)
        {
            this.exception = exception;
            this.description = description;
        }

        public Exception Exception { get => exception; private set => exception = value; }
        public string Message { get => description; private set => description = value; }
    }
}
