/*
 * Byte constants for Command.CommandType: Send is 0, Cancel is 1 and Replace is 2.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class CommandType
	{
		public const byte Send = 0;

		public const byte Cancel = 1;

		public const byte Replace = 2;

		public CommandType()
		{
		}
	}
}
