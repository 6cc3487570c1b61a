/*
 * Wraps an Instrument in a list row whose text is its symbol and keeps the instrument itself, so
 * code that reads the list back, such as the import form's Instruments getter, can recover it
 * through GetInstrument.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Instruments;

namespace ListItems
{
	internal class InstrumentItem : global::System.Windows.Forms.ListViewItem
	{
		/// <summary>
		/// A row showing the instrument's symbol with the list's one image.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public InstrumentItem(global::DrameTix.Instruments.Instrument instrument) : base(instrument.Symbol, 0)
		{
			SetInstrument(instrument);
		}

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

		/// <summary>
		/// Set only by the constructor, so each row stays tied to the instrument it was built for.
		/// </summary>
		private global::DrameTix.Instruments.Instrument instrument;
	}
}
