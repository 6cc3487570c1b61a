using DrameTix.FIX;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// Whether an import creates the instruments it doesn't find, of which security type, and
	/// whether it clears a series before it writes to it.
	/// </summary>
	public class OtherOptions
	{
		private bool createInstrument;
		private bool clearSeries;
		private string securityType;

		public OtherOptions()
		{
			this.securityType = FIXSecurityType.CommonStock;
		}

		public bool CreateInstrument
		{
			get
			{
				return this.createInstrument;
			}
			set
			{
				this.createInstrument = value;
			}
		}

		public bool ClearSeries
		{
			get
			{
				return this.clearSeries;
			}
			set
			{
				this.clearSeries = value;
			}
		}

		public string SecurityType
		{
			get
			{
				return this.securityType;
			}
			set
			{
				this.securityType = value;
			}
		}
	}
}
