/*
 * Request that carries only a user name, which StrategyRunListRequestStreamer writes as one
 * length-prefixed string after a flag byte.
 */
using DrameTix.QC.Streamers;
namespace DrameTix.QC.Data
{
     public class StrategyRunListRequest:MessageStreamer
    {
        string userName;

        public string UserName
        {
            get { return userName; }
        }

        public StrategyRunListRequest(string userName)
        {
            this.userName = userName;
        }
    }
}
