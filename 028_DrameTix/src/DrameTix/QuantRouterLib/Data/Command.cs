/*
 * Carries a command as a FieldSet of integer-keyed values, plus three header values kept in
 * private fields outside the dictionary: an integer id, a type byte and a provider byte.
 */
using System.Runtime.CompilerServices;


namespace DrameTix.QuantRouterLib.Data
{
	public class Command : FieldSet
	{
		private int commandId;

		/// <summary>
		/// Meant to hold a CommandType constant, but the setter accepts any byte without checking.
		/// </summary>
		private byte commandType;

		private byte providerId;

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

		public byte CommandType
		{
			get
			{
				return commandType;
			}
			set
			{
				commandType = value;
			}
		}

		public byte ProviderId
		{
			get
			{
				return providerId;
			}
			set
			{
				providerId = value;
			}
		}

		public Command()
		{
		}
	}
}
