/*
 * A Derivative subclass whose constructor sets the inherited instrumentType field to Option.
 */
using System;

namespace DrameTix.Instruments
{
	[Serializable]
	public class Option : Derivative
	{
		public Option()
		{
			this.instrumentType = InstrumentType.Option;
		}
	}
}
