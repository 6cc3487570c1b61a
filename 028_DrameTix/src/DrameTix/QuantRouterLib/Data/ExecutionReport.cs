/*
 * Extends FieldSet with a settable integer CommandId, kept in a private field and not among the
 * dictionary's keyed entries.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class ExecutionReport : FieldSet
	{
		private int commandId;

		public int CommandId
		{
			get
			{
				return commandId;
			}
			set
			{
				commandId = value;
			}
		}

		public ExecutionReport()
		{
		}
	}
}
