/*
 * Turns a table reply into an array of Balance objects. SetContent hands the text to the base
 * class, then walks its rows and maps each row's columns, by fixed position 0 through 35, onto a
 * new Balance. The finished array replaces the Balances property on each call.
 */
using DateFields;
namespace Replies {
    internal class BalancesReply : TableReplies.TableReply {
        public BalancesReply() : base(ReplyModes.ReplyMode.Execution, ResourceStrings.StringTable.GetResource(800)) {
        }

        /// <summary>
        /// Null until SetContent first runs; after that it is an array, empty when there are no
        /// rows.
        /// </summary>
        private DrameTix.AD.API.Balance[] balances;
        [DrameTix.AD.API.LogField(IsArray=true)]
        public DrameTix.AD.API.Balance[] Balances {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return balances; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { balances=value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text) {
            base.SetContent(text);
            System.Collections.Generic.List<DrameTix.AD.API.Balance> list=new System.Collections.Generic.List<DrameTix.AD.API.Balance>();
            DrameTix.AD.API.Balance item;
            foreach(Fields.FieldList row in GetRows()) {
                // A new Balance per row keeps values from carrying over between rows. Columns are
                // read by index, so a shift in the reply's column order would move every later
                // value into the wrong field.
                item=new DrameTix.AD.API.Balance();
                item.acc_code=row.GetString(0);
                item.p_code=row.GetString(1);
                item.place_code=row.GetString(2);
                item.income_rest=row.GetDouble(3);
                item.real_rest=row.GetDouble(4);
                item.plan_rest=row.GetDouble(5);
                item.brutto_rest=row.GetDouble(6);
                item.turnover=row.GetDouble(7);
                item.balance_price=row.GetDouble(8);
                // Columns 0 to 2 are strings, 9 (paper_no) and 17 (treaty) are the only integers,
                // 10 is the only date, and every other column is a double.
                item.paper_no=row.GetInt(9);
                // The last update column is read in the Timestamp date form.
                item.i_last_update=row.GetDate(10, DateField.Timestamp);
                item.forword_rest=row.GetDouble(11);
                item.assessed_price=row.GetDouble(12);
                item.real_vol=row.GetDouble(13);
                item.forword_vol=row.GetDouble(14);
                item.bal_forword_vol=row.GetDouble(15);
                item.profit_vol=row.GetDouble(16);
                item.treaty=row.GetInt(17);
                item.prev_close=row.GetDouble(18);
                item.in_bids=row.GetDouble(19);
                item.in_offers=row.GetDouble(20);
                item.netto_rest=row.GetDouble(21);
                item.nkd=row.GetDouble(22);
                item.bought=row.GetDouble(23);
                item.sold=row.GetDouble(24);
                item.daily_pl=row.GetDouble(25);
                item.income_pl=row.GetDouble(26);
                item.income_vol=row.GetDouble(27);
                item.price_koef=row.GetDouble(28);
                item.reserved_for_backward_cap=row.GetDouble(29);
                item.pl=row.GetDouble(30);
                item.nkd_inc=row.GetDouble(31);
                item.curr_rate=row.GetDouble(32);
                item.price_koef_pl=row.GetDouble(33);
                item.var_margin=row.GetDouble(34);
                item.var_margin_pc=row.GetDouble(35);
                list.Add(item);
            }
            // ToArray copies the list, so the array holds exactly one Balance per row, in row
            // order.
            Balances=list.ToArray();
        }
    }
}
