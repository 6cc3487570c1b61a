/*
 * Pairs a data type with the column types allowed for it. ToString gives the enum name for
 * display, and IsColumnAllowed checks whether a type is in the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	public class DataTypeItem
	{
		private DataType dataType;
		private ArrayList allowedColumnTypes;

		public DataTypeItem( DataType dataType, ColumnType[] allowedColumns)
		{
			this.dataType = dataType;
			// Copies the array into a new ArrayList, so later changes to the caller's array have
			// no effect here; a null array throws.
			this.allowedColumnTypes = new ArrayList( allowedColumns);
		}

		public DataType DataType
		{
			get
			{
				return this.dataType;
			}
		}

		public override string ToString()
		{
			return dataType.ToString();
		}

		public bool IsColumnAllowed( ColumnType columnType)
		{
			return this.allowedColumnTypes.Contains( columnType);
		}
	}
}
