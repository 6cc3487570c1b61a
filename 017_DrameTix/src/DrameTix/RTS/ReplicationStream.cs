using System;

namespace DrameTix.RTS {
    /// <summary>
    /// The markets whose replication streams Plaza2 opens: FORTS (futures and options) and the
    /// two stock markets, whose securities it lists as shares and as bonds.
    /// </summary>
    [Flags]
    public enum ReplicationStream : byte {
        FORTS = 1,
        STOCK_SHARES = 2,
        STOCK_BONDS = 4,
    }
}
