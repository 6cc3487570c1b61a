/*
 * An Instrument subclass whose constructor sets the inherited instrumentType field to Bond.
 */
using System;

namespace DrameTix.Instruments
{
	[Serializable]
	public class Bond : Instrument
	{
		public Bond()
		{
			this.instrumentType = InstrumentType.Bond;
		}
	}
}
