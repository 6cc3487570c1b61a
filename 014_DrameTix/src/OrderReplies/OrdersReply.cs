/*
 * Builds an Order array from the table text of an execution-mode reply. SetContent hands the text
 * to TableReply, which splits it into rows. It then maps the 59 columns of each row, indexed 0 to
 * 58, onto one Order and publishes the list in row order through Orders. Each call rebuilds the
 * array from the new text, so earlier results are replaced rather than merged.
 */
namespace OrderReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class OrdersReply : TableReply
    {
        public OrdersReply() : base(ReplyModes.ReplyMode.Execution, ResourceStrings.StringTable.GetResource(136))
        {
        }

        /// <summary>
        /// Null before the first SetContent; an empty array when the parsed text holds no rows.
        /// </summary>
        private Order[] orders;

        [LogField(IsArray=true)]
        public Order[] Orders
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return orders;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                orders = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // Runs first because it assigns the rows that GetRows hands to the loop.
            base.SetContent(text);
            List<Order> list = new List<Order>();
            Order order;
            foreach (FieldList row in GetRows())
            {
                order = new Order();
                // Indices are positions in the row and switch between decimal and hex literals
                // while staying consecutive, for example 15, 0x10 (16) to 0x13 (19), 20, 0x15
                // (21). Any change to the column layout means shifting every later index up to
                // 0x3a (58).
                order.ord_no = row.GetInt(0);
                order.acc_code = row.GetString(1);
                order.type = row.GetString(2);
                order.status = row.GetString(3);
                order.b_s = row.GetString(4);
                order.price = row.GetDouble(5);
                order.qty = row.GetInt(6);
                order.nkd = row.GetDouble(7);
                order.rest = row.GetInt(8);
                order.rest_nkd = row.GetDouble(9);
                order.portfolio = row.GetString(10);
                // Dates use two forms: Formatted for ts_time, last_date and the actv, drop and
                // updt times, and Timestamp only for i_last_update in column 15.
                order.ts_time = row.GetDate(11, DateFields.DateField.Formatted);
                order.comments = row.GetString(12);
                order.place_code = row.GetString(13);
                order.p_code = row.GetString(14);
                order.i_last_update = row.GetDate(15, DateFields.DateField.Timestamp);
                order.last_date = row.GetDate(0x10, DateFields.DateField.Formatted);
                order.stop_price = row.GetDouble(0x11);
                order.price_curr = row.GetString(0x12);
                order.non_exch = row.GetString(0x13);
                order.blank = row.GetString(20);
                // Columns 21 to 36 come as three groups (actv, drop, updt). Each group has a grow
                // price, a down price, a time and two order numbers, and updt adds one more price
                // at column 36.
                order.actv_grow_price = row.GetDouble(0x15);
                order.actv_down_price = row.GetDouble(0x16);
                order.actv_time = row.GetDate(0x17, DateFields.DateField.Formatted);
                order.actv_kld_order_no = row.GetInt(0x18);
                order.actv_stld_order_no = row.GetInt(0x19);
                order.drop_grow_price = row.GetDouble(0x1a);
                order.drop_down_price = row.GetDouble(0x1b);
                order.drop_time = row.GetDate(0x1c, DateFields.DateField.Formatted);
                order.drop_kld_order_no = row.GetInt(0x1d);
                order.drop_stld_order_no = row.GetInt(30);
                order.updt_grow_price = row.GetDouble(0x1f);
                order.updt_down_price = row.GetDouble(0x20);
                order.updt_time = row.GetDate(0x21, DateFields.DateField.Formatted);
                order.updt_kld_order_no = row.GetInt(0x22);
                order.updt_stld_order_no = row.GetInt(0x23);
                order.updt_new_price = row.GetDouble(0x24);
                order.fee = row.GetDouble(0x25);
                order.rest_fee = row.GetDouble(0x26);
                order.volume = row.GetDouble(0x27);
                order.net_value = row.GetDouble(40);
                order.firm_code = row.GetString(0x29);
                order.cupon_rate = row.GetString(0x2a);
                order.trailing_level = row.GetDouble(0x2b);
                order.trailing_slippage = row.GetDouble(0x2c);
                order.instr = row.GetString(0x2d);
                order.treaty = row.GetInt(0x2e);
                order.sys_name = row.GetString(0x2f);
                order.limits_check = row.GetString(0x30);
                order.init_price = row.GetDouble(0x31);
                order.ord_type = row.GetString(50);
                order.@yield = row.GetDouble(0x33);
                // The repo fields run from column 52 to 57, and the last column, 58, is read as a
                // string.
                order.repo_days = row.GetInt(0x34);
                order.repo_ammount = row.GetDouble(0x35);
                order.repo_discount = row.GetDouble(0x36);
                order.repo_ts_no = row.GetString(0x37);
                order.repo_low_discount = row.GetDouble(0x38);
                order.repo_high_discount = row.GetDouble(0x39);
                order.contragent_acc_code = row.GetString(0x3a);
                list.Add(order);
            }
            Orders = list.ToArray();
        }
    }
}
