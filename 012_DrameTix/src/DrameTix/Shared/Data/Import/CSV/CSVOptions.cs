/*
 * Holds the import settings for a delimited text file: the field separator, a count of header
 * lines and a culture. New instances start with tab, zero and en-US.
 */
using System.Globalization;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class CSVOptions
	{
		private Separator		separator;
		private int				headerLineCount;
		private CultureInfo		cultureInfo;

		public CSVOptions()
		{
			this.separator		= Separator.Tab;
			this.headerLineCount	= 0;
			// Each instance creates its own CultureInfo object rather than sharing one with other
			// instances.
			this.cultureInfo    = new CultureInfo("en-US");
		}

		public Separator Separator
		{
			get
			{
				return this.separator;
			}
			set
			{
				this.separator = value;
			}
		}

		public int HeaderLineCount
		{
			get
			{
				return this.headerLineCount;
			}
			set
			{
				this.headerLineCount = value;
			}
		}
		
		public CultureInfo CultureInfo
		{
			get
			{
				return this.cultureInfo;
			}
			set
			{
				this.cultureInfo = value;
			}
		}
	}
}
