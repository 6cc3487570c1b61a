using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Instruments;

namespace ListItems
{
	/// <summary>
	/// Every row in ImportForm's instrument list must be this type, because its Instruments getter
	/// casts each item to it.
	/// </summary>
	internal class InstrumentItem : global::System.Windows.Forms.ListViewItem
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public global::DrameTix.Instruments.Instrument GetInstrument()
		{
			return instrument;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetInstrument(global::DrameTix.Instruments.Instrument value)
		{
			instrument = value;
		}

		private global::DrameTix.Instruments.Instrument instrument;
	}
}
