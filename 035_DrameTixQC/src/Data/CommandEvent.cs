/*
 * Command message naming a payload object, a command id and a destination id, all fixed at
 * construction.
 */
namespace DrameTix.QC.Data
{
  public class CommandEvent : DataObject
  {
    public int CommandId { get; private set; }

    public int DestinationId { get; private set; }

    public object Obj { get; private set; }

    /// <summary>
    /// Returns the literal type code 61.
    /// </summary>
    public override byte TypeId
    {
      get { return 61; }
    }

    public CommandEvent(object obj, int commandId, int destinationId)
    {
      Obj = obj;
      CommandId = commandId;
      DestinationId = destinationId;
    }
  }
}
