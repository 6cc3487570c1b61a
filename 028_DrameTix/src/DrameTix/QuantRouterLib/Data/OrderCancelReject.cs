/*
 * Extends FieldSet with an integer CommandId, kept in a private field and not among the dictionary
 * entries.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class OrderCancelReject : FieldSet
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

		public OrderCancelReject()
		{
		}
	}
}
