/*
 * Base for outgoing order messages. The message type is passed through to the routed message, and
 * write-only properties copy order values into named payload fields. Field names and the date
 * format come from the string table. Numbers are written either directly or as strings, depending
 * on the property.
 */
using System;
using System.Globalization;

namespace FixMessages
{
    internal class FixOrderMessage : RoutedMessages.RoutedMessage
    {
        protected FixOrderMessage(uint messageType)
            : base(messageType)
        {
        }

        public string isin
        {
            set
            {
                this.SetField(Lookup.StringTable.Get(1902), value);
            }
        }

        public string client_code
        {
            set
            {
                this.SetField(Lookup.StringTable.Get(5654), value);
            }
        }

        public int type
        {
            set
            {
                this.SetField(Lookup.StringTable.Get(6978), value);
            }
        }

        public int dir
        {
            set
            {
                this.SetField(Lookup.StringTable.Get(5628), value);
            }
        }

        public int amount
        {
            set
            {
                this.SetField(Lookup.StringTable.Get(2564), value);
            }
        }

        public double price
        {
            set
            {
                // Invariant culture keeps the decimal point fixed whatever the thread culture is,
                // so 1.5 is never written as "1,5".
                this.SetField(Lookup.StringTable.Get(5362), value.ToString(CultureInfo.InvariantCulture));
            }
        }

        public DateTime date_exp
        {
            set
            {
                // The date is sent as text in the format stored in the string table, so changing
                // that entry changes what is sent.
                this.SetField(Lookup.StringTable.Get(6990), value.ToString(Lookup.StringTable.Get(7010)));
            }
        }
    }
}
