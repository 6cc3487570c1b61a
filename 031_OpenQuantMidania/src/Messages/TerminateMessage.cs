/*
 * A header-only message whose type is fixed to 2; its bytes come from HeaderMessage.GetBytes.
 */
namespace OpenQuant.Midania.Messages
{
	public class TerminateMessage : HeaderMessage
	{
		public TerminateMessage() : base()
		{
			this.MessageType = 2;
		}
	}
}
