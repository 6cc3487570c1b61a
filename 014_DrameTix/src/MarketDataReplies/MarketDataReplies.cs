namespace MarketDataReplies
{
    /// <summary>
    /// The full market data of the subscribed papers, sent once a subscription starts.
    /// </summary>
    internal class MarketDataSnapshotReply : MarketDataReply
    {
        public MarketDataSnapshotReply() : base(ResourceStrings.StringTable.GetResource(82))
        {
        }
    }

    /// <summary>
    /// Changes to the market data of subscribed papers; a zero field is unchanged.
    /// </summary>
    internal class MarketDataUpdateReply : MarketDataReply
    {
        public MarketDataUpdateReply() : base(ResourceStrings.StringTable.GetResource(70))
        {
        }
    }
}
