namespace FeedOSAPI.Types
{
    /// <summary>
    /// The daily open, close, high and low carried by a trade event (QuotationTradeEventExt); its
    /// callers only pass it along, and the event lines parsed here never carry one.
    /// </summary>
    public class OCHLDaily
    {
    }
}
