using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
    /// <summary>
    /// Represents a client status request message.
    /// </summary>
    public class ClientStatusRequest  :MessageStreamer
    {
    }
}
