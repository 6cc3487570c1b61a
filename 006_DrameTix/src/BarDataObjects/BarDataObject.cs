/*
 * Wraps a clone of a bar as a data object with its own timestamp; reading or writing the provider
 * id throws InvalidOperationException.
 */
using DrameTix.Data;
using System;

namespace BarDataObjects
{
    internal class BarDataObject : DrameTix.Data.IDataObject
    {
        internal Bar bar;
        /// <summary>
        /// The constructor does not set this from the bar, so it stays at DateTime's default until
        /// the setter is called.
        /// </summary>
        private DateTime dateTime;

        internal BarDataObject(Bar bar)
        {
            // Stores what Clone returns, not the passed bar; the as-cast leaves the field null if
            // Clone returns something other than a Bar.
            this.bar = bar.Clone() as Bar;
        }

        public byte ProviderId
        {
            get
            {
                throw new InvalidOperationException();
            }
            set
            {
                throw new InvalidOperationException();
            }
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
    }
}
