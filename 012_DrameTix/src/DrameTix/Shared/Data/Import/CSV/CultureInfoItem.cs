/*
 * Wraps a CultureInfo so that any list calling ToString shows the culture's display name while the
 * culture itself stays reachable.
 */
using System.Globalization;

namespace DrameTix.Shared.Data.Import.CSV
{
	public class CultureInfoItem
	{
		private CultureInfo cultureInfo;

		public CultureInfoItem( CultureInfo cultureInfo)
		{
			this.cultureInfo = cultureInfo;
		}

		public CultureInfo CultureInfo
		{
			get
			{
				return cultureInfo;
			}
		}

		public override string ToString()
		{
			// Throws NullReferenceException if the item was built with a null culture.
			return cultureInfo.DisplayName;
		}
	}
}
