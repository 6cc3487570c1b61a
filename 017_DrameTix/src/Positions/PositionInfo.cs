/*
 * Typed read-only views of a position record's fields; each property looks up its field name in
 * the string table and reads it through the record base, storing nothing itself.
 */
namespace Positions
{
	internal class PositionInfo : RecordModel.RecordBase
	{
		public int isin_id
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(1914));
			}
		}

		public string client_code
		{
			get
			{
				return this.GetValue<string>(Lookup.StringTable.GetString(5654));
			}
		}

		public int open_qty
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5754));
			}
		}

		public int buys_qty
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5774));
			}
		}

		public int sells_qty
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5794));
			}
		}

		/// <summary>
		/// Read from its own field, not computed from the open, buy and sell quantities.
		/// </summary>
		public int Position
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5816));
			}
		}
	}
}
