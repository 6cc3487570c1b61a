/*
 * Holds one order record as a flat set of public, mutable auto-properties with no logic,
 * validation or constructor, so any code in the assembly can read and write each value freely.
 * Unset values take the language defaults: zero for numbers, null for strings and
 * DateTime.MinValue for times, so a zero or null cannot be told apart from a value that was never
 * assigned.
 */
using System;

namespace DrameTix.AD.API
{
    internal class Order
    {
        public int ord_no { get; set; }
        public string acc_code { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string b_s { get; set; }
        public double price { get; set; }
        public int qty { get; set; }
        public double nkd { get; set; }
        public int rest { get; set; }
        public double rest_nkd { get; set; }
        public string portfolio { get; set; }
        public DateTime ts_time { get; set; }
        public string comments { get; set; }
        public string place_code { get; set; }
        public string p_code { get; set; }
        public DateTime i_last_update { get; set; }
        public DateTime last_date { get; set; }
        public double stop_price { get; set; }
        public string price_curr { get; set; }
        public string non_exch { get; set; }
        public string blank { get; set; }
        /// <summary>
        /// The actv_, drop_ and updt_ groups share one shape: a grow price, a down price, a time
        /// and two int order numbers; only the updt_ group adds a further price, updt_new_price.
        /// </summary>
        public double actv_grow_price { get; set; }
        public double actv_down_price { get; set; }
        public DateTime actv_time { get; set; }
        public int actv_kld_order_no { get; set; }
        public int actv_stld_order_no { get; set; }
        public double drop_grow_price { get; set; }
        public double drop_down_price { get; set; }
        public DateTime drop_time { get; set; }
        public int drop_kld_order_no { get; set; }
        public int drop_stld_order_no { get; set; }
        public double updt_grow_price { get; set; }
        public double updt_down_price { get; set; }
        public DateTime updt_time { get; set; }
        public int updt_kld_order_no { get; set; }
        public int updt_stld_order_no { get; set; }
        public double updt_new_price { get; set; }
        public double fee { get; set; }
        public double rest_fee { get; set; }
        public double volume { get; set; }
        public double net_value { get; set; }
        public string firm_code { get; set; }
        /// <summary>
        /// cupon_rate is a string, unlike the double prices and rates around it, so any caller that
        /// needs it as a number has to parse it.
        /// </summary>
        public string cupon_rate { get; set; }
        public double trailing_level { get; set; }
        public double trailing_slippage { get; set; }
        public string instr { get; set; }
        public int treaty { get; set; }
        public string sys_name { get; set; }
        public string limits_check { get; set; }
        public double init_price { get; set; }
        public string ord_type { get; set; }
        public double yield { get; set; }
        public int repo_days { get; set; }
        public double repo_ammount { get; set; }
        public double repo_discount { get; set; }
        /// <summary>
        /// repo_ts_no is a string, while ord_no and the other order numbers here are int.
        /// </summary>
        public string repo_ts_no { get; set; }
        public double repo_low_discount { get; set; }
        public double repo_high_discount { get; set; }
        public string contragent_acc_code { get; set; }
    }
}
