/*
 * Extends an instrument record with a read-only date property, read through GetDate under a field
 * name from the string table.
 */
using System;
using InstrumentModel;

namespace ExpiringInstruments
{
    internal class ExpiringInstrument : InstrumentRecord
    {
        public DateTime d_exp
        {
            get
            {
                return this.GetDate(Lookup.StringTable.Get(7030));
            }
        }
    }
}
