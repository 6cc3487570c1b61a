/*
 * A menu item tagged with a column type and a format string. Its text is the format when one is
 * given, or the type's name otherwise. The three shorter constructors all chain to the full one,
 * passing "" for the format and null for the sub items or handler they leave out.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	public class ColumnMenuItem : MenuItem
	{
		private ColumnType	columnType;
		private string		columnFormat;

		public ColumnMenuItem( ColumnType columnType, string columnFormat, MenuItem[] subItems, EventHandler handler) : base()
		{
			this.columnType = columnType;
			this.columnFormat = columnFormat;

			// Null sub items or a null handler are skipped, so an item can act as a submenu
			// header, a clickable leaf, or both.
			if( subItems != null)
			{
				this.MenuItems.AddRange( subItems);
			}

			if( columnFormat == "")
			{
				// Column.ToString throws ArgumentException for a type it has no case for, so
				// constructing such an item fails.
				this.Text = Column.ToString ( columnType);
			}
			else
			{
				this.Text = columnFormat;
			}
			
			if( handler != null)
			{
				this.Click += handler;
			}
		}

		public ColumnMenuItem( ColumnType columnType, MenuItem[] subItems) : this( columnType, "", subItems, null)
		{
		}
		
		public ColumnMenuItem( ColumnType columnType, EventHandler handler): this( columnType, "", null, handler)
		{
		}

		public ColumnMenuItem( ColumnType columnType, string format, EventHandler handler): this( columnType, format, null, handler)
		{
		}

		public ColumnType ColumnType
		{
			get
			{
				return this.columnType;
			}
		}

		public string ColumnFormat
		{
			get
			{
				return this.columnFormat;
			}
		}	
	}	
}
