/*
 * Read-only typed accessors for a trading session record: ids and state as ints, begin and end
 * times through GetDate; sess_id and opt_sess_id are the keys SessionTreeNode indexes by.
 */
namespace Sessions
{
	internal class TradingSession : RecordModel.RecordBase
	{
		public int sess_id
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5486));
			}
		}

		public System.DateTime begin
		{
			get
			{
				return GetDate(Lookup.StringTable.GetString(5888));
			}
		}

		public System.DateTime End
		{
			get
			{
				return GetDate(Lookup.StringTable.GetString(5902));
			}
		}

		public int state
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5542));
			}
		}

		public int opt_sess_id
		{
			get
			{
				return this.GetValue<int>(Lookup.StringTable.GetString(5912));
			}
		}
	}
}
