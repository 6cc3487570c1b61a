/*
 * An Instrument subclass whose constructor sets the inherited instrumentType field to Equity.
 */
using System;

namespace DrameTix.Instruments
{
	[Serializable]
	public class Equity : Instrument
	{
		public Equity()
		{
			this.instrumentType = InstrumentType.Equity;
		}
	}
}
