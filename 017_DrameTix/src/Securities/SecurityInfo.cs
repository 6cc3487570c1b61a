/*
 * Typed read-only accessors for a security record. Text fields go through GetTrimmedString, while
 * the price step and decimals fields go through GetValue as decimal and int.
 */
namespace Securities
{
	internal class SecurityInfo : RecordModel.RecordBase
	{
		public string SECBOARD
		{
			get
			{
				return GetTrimmedString(Lookup.StringTable.GetString(1436));
			}
		}

		public string SECCODE
		{
			get
			{
				return GetTrimmedString(Lookup.StringTable.GetString(1400));
			}
		}

		public string SECNAME
		{
			get
			{
				return GetTrimmedString(Lookup.StringTable.GetString(1418));
			}
		}

		public string MARKETCODE
		{
			get
			{
				return GetTrimmedString(Lookup.StringTable.GetString(1456));
			}
		}

		/// <summary>
		/// Decimal rather than double, so a step such as 0.01 keeps its exact base-10 value.
		/// </summary>
		public decimal MINSTEP
		{
			get
			{
				return this.GetValue<decimal>(Lookup.StringTable.GetString(5826));
			}
		}

		public int DECIMALS
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5844));
			}
		}

		public string CURRENCYID
		{
			get
			{
				return GetTrimmedString(Lookup.StringTable.GetString(5864));
			}
		}
	}
}
