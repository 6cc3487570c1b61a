/*
 * Adds put, strike and d_pg to the instrument view, using each property's own name as its key.
 */
using System;

namespace OptionModel
{
  internal class OptionRecord : InstrumentModel.InstrumentRecord
  {
    public sbyte put => this.GetValue<sbyte>(nameof (put));

    public decimal strike => this.GetValue<decimal>(nameof (strike));

    public DateTime d_pg => this.GetDate(nameof (d_pg));
  }
}
