/*
 * Response payload tied to a command id; CommandId stays settable so the controller logger can
 * replace a -1 id.
 */
namespace DrameTix.QC.Data
{
  public class ResponseEvent : DataObject
  {
    public int CommandId { get; set; }

    public object Obj { get; private set; }

    public override byte TypeId
    {
      get { return 60; }
    }

    public ResponseEvent(object data, int commandId)
    {
      Obj = data;
      CommandId = commandId;
    }
  }
}
