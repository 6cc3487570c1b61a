/*
 * Typed list of Column objects built on CollectionBase. The indexer casts with as, so a non-Column
 * entry reads as null, and an out-of-range index throws.
 */
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;


namespace DrameTix.Shared.Data.Import.CSV
{
	public class ColumnCollection : CollectionBase
	{
		public void Add( Column column)
		{
			this.List.Add( column);
		}

		public Column this[ int index] 
		{
			get
			{
				return this.List[ index] as Column;
			}
		}
	}
}
