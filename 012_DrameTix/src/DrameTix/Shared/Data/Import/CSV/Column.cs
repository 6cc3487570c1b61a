/*
 * Describes one imported column as a column type plus a format string. A new column starts as
 * skipped with an empty format. The static ToString maps every column type to the text shown for
 * it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	public class Column
	{
		private ColumnType columnType;
		private string	columnFormat;

		public Column()
		{
			this.columnType = ColumnType.Skipped;
			// An empty string, not null, means no custom format; ColumnMenuItem checks for exactly
			// "" to decide whether to show the type name instead.
			this.columnFormat = "";
		}

		public ColumnType ColumnType
		{
			get
			{
				return this.columnType;
			}
			set
			{
				this.columnType = value;
			}
		}

		public string ColumnFormat
		{
			get
			{
				return this.columnFormat;
			}
			set
			{
				this.columnFormat = value;
			}
		}

		/// <summary>
		/// Names come from a fixed switch rather than the enum's own names, which is why Skipped
		/// yields "SKIP". Any value with no case here, including an enum member added later, throws
		/// ArgumentException, so each new column type needs its own case.
		/// </summary>
		public static string ToString( ColumnType columnType)
		{
			string str = null;
			switch(columnType) 
			{
				case ColumnType.Symbol:
					str = "Symbol";
					break;
				case ColumnType.DateTime:
					str = "DateTime";
					break;
				case ColumnType.Date:
					str = "Date";
					break;
				case ColumnType.Time:
					str = "Time";
					break;
				case ColumnType.Price:
					str = "Price";
					break;
				case ColumnType.Size:
					str = "Size";
					break;
				case ColumnType.Open:
					str = "Open";
					break;
				case ColumnType.High:
					str = "High";
					break;
				case ColumnType.Low:
					str = "Low";
					break;
				case ColumnType.Close:
					str = "Close";
					break;
				case ColumnType.Volume:
					str = "Volume";
					break;
				case ColumnType.OpenInt:
					str = "OpenInt";
					break;
				case ColumnType.Bid:
					str = "Bid";
					break;
				case ColumnType.BidSize:
					str = "BidSize";
					break;
				case ColumnType.Ask:
					str = "Ask";
					break;
				case ColumnType.AskSize:
					str = "AskSize";
					break;
				case ColumnType.Skipped:
					str = "SKIP";
					break;
				default:
					throw new ArgumentException("Unknown column type: " + columnType);
			}
			return str;
		}
	}
}
