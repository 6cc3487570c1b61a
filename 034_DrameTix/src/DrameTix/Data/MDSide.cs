/*
 * Book side in one byte; BID, ASK and Offer only alias Bid and Ask.
 */
namespace DrameTix.Data
{
    public enum MDSide : byte
    {
        Bid = 0,
        BID = Bid,
        Ask = 1,
        ASK = Ask,
        Offer = Ask,
    }
}
