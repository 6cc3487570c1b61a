/*
 * Wraps a text message as an IDataObject so it can be returned in the same array as quotes.
 */
using System;

using DrameTix.Data;

namespace Messages
{
    internal class MessageDataObject : IDataObject
    {
        private string text;
        private DateTime dateTime;
        private byte providerId;

        /// <summary>
        /// Only the text is set here; DateTime keeps its default and ProviderId stays 0 until a
        /// caller assigns them.
        /// </summary>
        public MessageDataObject(string text)
        {
            this.SetText(text);
        }

        public string GetText()
        {
            return this.text;
        }

        private void SetText(string value)
        {
            this.text = value;
        }

        public DateTime DateTime
        {
            get
            {
                return this.dateTime;
            }
            set
            {
                this.dateTime = value;
            }
        }

        public byte ProviderId
        {
            get
            {
                return this.providerId;
            }
            set
            {
                this.providerId = value;
            }
        }
    }
}
