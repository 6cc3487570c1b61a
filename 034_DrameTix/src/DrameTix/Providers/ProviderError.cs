/*
 * Keeps one provider error as a read-only record: the constructor stores its five values, and each
 * property returns one of them unchanged, with no setter to change it later.
 */
using System;

namespace DrameTix.Providers
{
    /// <summary>
    /// One error a provider reported: when, which provider, the provider's id and code for it and
    /// its message.
    /// </summary>
    public class ProviderError
    {
        private DateTime dateTime;
        private IProvider provider;
        private int id;
        private int code;
        private string message;

        /// <summary>
        /// No argument is checked, so a null provider or message is kept and later returned as
        /// null.
        /// </summary>
        public ProviderError(DateTime dateTime, IProvider provider, int id, int code, string message)
        {
            this.dateTime = dateTime;
            this.provider = provider;
            this.id = id;
            this.code = code;
            this.message = message;
        }

        public DateTime DateTime
        {
            get { return dateTime; }
        }

        public IProvider Provider
        {
            get { return provider; }
        }

        public int Id
        {
            get { return id; }
        }

        public int Code
        {
            get { return code; }
        }

        public string Message
        {
            get { return message; }
        }
    }
}
