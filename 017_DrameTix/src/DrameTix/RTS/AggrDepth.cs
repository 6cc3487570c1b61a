namespace DrameTix.RTS {
    /// <summary>
    /// The depth of the aggregated FORTS order book stream that Plaza2 opens.
    /// </summary>
    public enum AggrDepth {
        AGGR5 = 5,
        AGGR20 = 20,
        AGGR50 = 50,
    }
}
