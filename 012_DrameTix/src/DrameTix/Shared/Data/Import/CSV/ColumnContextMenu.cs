/*
 * A context menu that also stores an integer column number, which stays zero until the Column
 * property is set.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	[ToolboxBitmapAttribute(typeof(ContextMenu))]
	public class ColumnContextMenu : ContextMenu
	{
		private int column;

		public ColumnContextMenu()
		{
		}

		public int Column
		{
			get
			{
				return this.column;
			}
			set
			{
				this.column = value;
			}
		}
	}
}
