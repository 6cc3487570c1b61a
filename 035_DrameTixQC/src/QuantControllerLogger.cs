/*
 * Event logger that forwards framework events to a controller client: types 50 to 52 go out as
 * logs, and responses go out tagged with a command id.
 */
namespace DrameTix.QC
{
  public class QuantControllerLogger : EventLogger
  {
    QuantControllerClient client;
    /// <summary>
    /// Stays -1 until a client status request command is seen.
    /// </summary>
    int defaultCommandId = -1;

    public QuantControllerLogger(Framework framework, QuantControllerClient client) : base(framework, "QuantController")
    {
      this.framework = framework;
      this.client = client;
    }

    private void client_OnCommand(object sender, CommandEventArgs e)
    {
      if (e.Command.Obj is Data.ClientStatusRequest)
        defaultCommandId = e.Command.CommandId;
    }

    public override void OnEvent(Event e)
    {
      switch (e.TypeId)
      {
        case 50:
        case 51:
        case 52:
          client.SendLog(e);
          break;
        case 60:
          Data.ResponseEvent response = e as Data.ResponseEvent;
          // A response with id -1 takes the last client status request's command id, or keeps -1
          // if none has arrived.
          if (response.CommandId == -1)
            response.CommandId = defaultCommandId;
          client.SendResponse(response);
          break;
      }
    }
  }
}
