/*
 * Holds the data type and bar size chosen for an import, defaulting to daily data and a bar size
 * of 60.
 */
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	public class DataOptions
	{
		private DataType dataType;
		private int barSize;

		public DataOptions()
		{
			this.DataType = DataType.Daily;
			this.barSize = 60;
		}

		public DataType DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				this.dataType = value;
			}
		}

		public int BarSize
		{
			get
			{
				return this.barSize;
			}
			set
			{
				this.barSize = value;
			}
		}
	}
}
