namespace FeedOSAPI.Types
{
    /// <summary>
    /// One branch of a low level market's content, listed by MarketContent; its callers only hold
    /// it in that list.
    /// </summary>
    public class MarketBranchContent
    {
    }
}
