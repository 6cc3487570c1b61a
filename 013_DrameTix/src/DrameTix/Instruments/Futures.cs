/*
 * A Derivative subclass whose constructor sets the inherited instrumentType field to Futures.
 */
using System;

namespace DrameTix.Instruments
{
	[Serializable]
	public class Futures : Derivative
	{
		public Futures()
		{
			this.instrumentType = InstrumentType.Futures;
		}
	}
}
