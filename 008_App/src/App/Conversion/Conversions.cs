/*
 * Turns raw byte codes into MDSide and MDOperation enum values through two nested static mapping
 * classes. Each method is a plain switch that throws ArgumentException for any byte it has no case
 * for.
 */
using System;
using System.Runtime.CompilerServices;
using DrameTix.Data;

namespace App.Conversion
{
	internal static class Conversions
	{
		public static class Mappings
		{
			public static class SideMapping
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				public static MDSide ToMDSide(byte value)
				{
					byte b = value;
					// 0 maps to Bid and 1 maps to Ask; any other byte, for example 2, reaches the
					// default branch and throws.
					switch (b)
					{
						default:
							throw new ArgumentException(string.Format("value '{0}' is not valid for enum 'MDSide'", value));
						case 0:
							return MDSide.Bid;
						case 1:
							return MDSide.Ask;
					}
				}
			}

			public static class OperationMapping
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				public static MDOperation ToMDOperation(byte value)
				{
					byte b = value;
					switch (b)
					{
						default:
							throw new ArgumentException(string.Format("value '{0}' is not valid for enum 'MDOperation'", value));
						case 0:
							return MDOperation.New;
						case 1:
							return MDOperation.Update;
						case 2:
							return MDOperation.Delete;
						case 3:
							return MDOperation.DeleteFrom;
					}
				}
			}
		}
	}
}
