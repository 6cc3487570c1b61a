namespace DrameTix.AD.API
{
    /// <summary>
    /// Venue record filled by assignment. ReadOnly(true) only stops property grids and similar
    /// designers from editing; the public setters still work from code. Every string starts null
    /// and every date starts DateTime.MinValue, so an unfilled field looks the same as one left
    /// empty. Permission flags are strings, not bools, so compare them as text and expect null.
    /// </summary>
    internal class TradePlace
    {
        #region PublicData
        /// <summary>
        /// Place code
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string place_code { get; set; } = null;

        /// <summary>
        /// Trade currency code
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string curr_code { get; set; } = null;

        /// <summary>
        /// Name of a place
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string place_name { get; set; } = null;

        /// <summary>
        /// Defaults to 0, which reads the same as a real zero price.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public double info_price { get; set; } = default(double);

        /// <summary>
        /// Place status
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string status { get; set; } = null;

        /// <summary>
        /// Last session date
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime last_session_date { get; set; } = default(System.DateTime);

        /// <summary>
        /// Null until assigned, like every string in this record.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string t_acc_prefix { get; set; } = null;

        /// <summary>
        /// Previous session date
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime prev_session_date { get; set; } = default(System.DateTime);

        /// <summary>
        /// Place code in the stock exchange
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string ex_code { get; set; } = null;

        /// <summary>
        /// Depository code
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string depo_code { get; set; } = null;

        /// <summary>
        /// Last update date
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public System.DateTime i_last_update { get; set; } = default(System.DateTime);

        /// <summary>
        /// Yes if trading on the place is allowed
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_trade { get; set; } = null;

        /// <summary>
        /// Vendor code
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string vendor_code { get; set; } = null;

        [System.ComponentModel.ReadOnly(true)]
        public string dp_name { get; set; } = null;

        /// <summary>
        /// Yes if placing of market orders is allowed
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_market_orders { get; set; } = null;

        /// <summary>
        /// Yes if placing of non market orders is allowed
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_nomarket_orders { get; set; } = null;

        /// <summary>
        /// Balance place code
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string balance_place_code { get; set; } = null;

        /// <summary>
        /// Balance place name
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string balance_place_name { get; set; } = null;

        /// <summary>
        /// Name of a trading system
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string market_name { get; set; } = null;

        /// <summary>
        /// Yes if trading using RPC is allowed
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_rpc { get; set; } = null;

        /// <summary>
        /// Text flag like allow_rpc; null until assigned.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_rpc_auction { get; set; } = null;

        /// <summary>
        /// Text flag; null until assigned, so test for null before comparing.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_auction { get; set; } = null;

        /// <summary>
        /// Quote source place
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string quote_place_code { get; set; } = null;

        /// <summary>
        /// Text flag like the other allow_ fields; null until assigned.
        /// </summary>
        [System.ComponentModel.ReadOnly(true)]
        public string allow_all_trades { get; set; } = null;
        #endregion
    }
}
