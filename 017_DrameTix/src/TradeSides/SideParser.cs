/*
 * Only the first character is read, so "Buy" gives 1. An empty string throws on value[0].
 */
using System;


namespace TradeSides {
	internal class SideParser {
		public static sbyte ToSide(String value) {
			switch (value[0]) {
				case 'B':
					return 1;
				case 'S':
					return 2;
				default:
					throw new ArgumentException(String.Format("Not supported hotspot side '{0}'", value));      
			}
		}
	}
}
