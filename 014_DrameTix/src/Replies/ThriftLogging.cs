/*
 * Four replies built on table replies. Three of them parse rows into typed arrays: SetContent
 * hands the text to the base class, reads each row's columns by fixed position into a new record,
 * and publishes the array through a property with a private setter. Each of these three has its
 * own column mapping, label and reply mode. The text reply parses nothing and only exposes the
 * inherited content.
 */
using DateFields;
using ReplyModes;
namespace Replies {
    /// <summary>
    /// Each template's data column is kept as the raw string, the same data field that
    /// OrderCommand.Sign renders.
    /// </summary>
    internal class DocTemplatesReply : TableReplies.TableReply {
        public DocTemplatesReply() : base(ReplyMode.System, ResourceStrings.StringTable.GetResource(148)) {
        }

        /// <summary>
        /// Null until SetContent first runs; after that it is an array, empty when there are no
        /// rows.
        /// </summary>
        private DrameTix.AD.API.DocTemplate[] docTemplates;
        [DrameTix.AD.API.LogField(IsArray=true)]
        public DrameTix.AD.API.DocTemplate[] DocTemplates {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return docTemplates; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { docTemplates=value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text) {
            base.SetContent(text);
            System.Collections.Generic.List<DrameTix.AD.API.DocTemplate> list=new System.Collections.Generic.List<DrameTix.AD.API.DocTemplate>();
            DrameTix.AD.API.DocTemplate item;
            foreach(Fields.FieldList row in GetRows()) {
                // A new record per row means no values carry over from the previous row.
                item=new DrameTix.AD.API.DocTemplate();
                item.doc_id=row.GetString(0);
                item.data=row.GetString(1);
                // Last update uses the Timestamp date form, as in the other replies here.
                item.i_last_update=row.GetDate(2, DateField.Timestamp);
                list.Add(item);
            }
            DocTemplates=list.ToArray();
        }
    }
}
namespace Replies {
    /// <summary>
    /// Reads 24 columns (0 to 23) per trading place.
    /// </summary>
    internal class TradePlacesReply : TableReplies.TableReply {
        public TradePlacesReply() : base(ReplyMode.MarketInfo, ResourceStrings.StringTable.GetResource(166)) {
        }

        private DrameTix.AD.API.TradePlace[] tradePlaces;
        [DrameTix.AD.API.LogField(IsArray=true)]
        public DrameTix.AD.API.TradePlace[] TradePlaces {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return tradePlaces; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { tradePlaces=value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text) {
            base.SetContent(text);
            System.Collections.Generic.List<DrameTix.AD.API.TradePlace> list=new System.Collections.Generic.List<DrameTix.AD.API.TradePlace>();
            DrameTix.AD.API.TradePlace item;
            foreach(Fields.FieldList row in GetRows()) {
                item=new DrameTix.AD.API.TradePlace();
                item.place_code=row.GetString(0);
                item.curr_code=row.GetString(1);
                item.place_name=row.GetString(2);
                // info_price is the only numeric column; the rest are strings or dates.
                item.info_price=row.GetDouble(3);
                item.status=row.GetString(4);
                // Session dates (columns 5 and 7) use DateField.DateTime, while the last update
                // column 10 uses Timestamp.
                item.last_session_date=row.GetDate(5, DateField.DateTime);
                item.t_acc_prefix=row.GetString(6);
                item.prev_session_date=row.GetDate(7, DateField.DateTime);
                item.ex_code=row.GetString(8);
                item.depo_code=row.GetString(9);
                item.i_last_update=row.GetDate(10, DateField.Timestamp);
                // Every allow_* column is kept as the string it arrives as; nothing here turns it
                // into a boolean.
                item.allow_trade=row.GetString(11);
                item.vendor_code=row.GetString(12);
                item.dp_name=row.GetString(13);
                item.allow_market_orders=row.GetString(14);
                item.allow_nomarket_orders=row.GetString(15);
                item.balance_place_code=row.GetString(16);
                item.balance_place_name=row.GetString(17);
                item.market_name=row.GetString(18);
                item.allow_rpc=row.GetString(19);
                item.allow_rpc_auction=row.GetString(20);
                item.allow_auction=row.GetString(21);
                item.quote_place_code=row.GetString(22);
                item.allow_all_trades=row.GetString(23);
                list.Add(item);
            }
            // The array replaces any earlier one, so calling SetContent again discards the
            // previous places.
            TradePlaces=list.ToArray();
        }
    }
}
namespace Replies {
    /// <summary>
    /// Reads 32 columns (0 to 31) per trade.
    /// </summary>
    internal class TradesReply : TableReplies.TableReply {
        public TradesReply() : base(ReplyMode.Execution, ResourceStrings.StringTable.GetResource(180)) {
        }

        /// <summary>
        /// Null until SetContent first runs; after that it is an array, empty when there are no
        /// rows.
        /// </summary>
        private DrameTix.AD.API.Trade[] trades;
        [DrameTix.AD.API.LogField(IsArray=true)]
        public DrameTix.AD.API.Trade[] Trades {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return trades; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { trades=value; }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text) {
            base.SetContent(text);
            System.Collections.Generic.List<DrameTix.AD.API.Trade> list=new System.Collections.Generic.List<DrameTix.AD.API.Trade>();
            DrameTix.AD.API.Trade item;
            foreach(Fields.FieldList row in GetRows()) {
                item=new DrameTix.AD.API.Trade();
                // Trade and order numbers are integers, while ts_no stays a string.
                item.trd_no=row.GetInt(0);
                item.ord_no=row.GetInt(1);
                item.acc_code=row.GetString(2);
                item.ts_no=row.GetString(3);
                item.trd_type_code=row.GetString(4);
                item.BuySell=row.GetString(5);
                item.qty=row.GetInt(6);
                item.price=row.GetDouble(7);
                item.ts_tax=row.GetDouble(8);
                item.AccruedInterest=row.GetDouble(9);
                // Trade time (10) and settlement date (15) use DateField.DateTime; column 19, the
                // last update, uses Timestamp.
                item.ts_time=row.GetDate(10, DateField.DateTime);
                item.comments=row.GetString(11);
                item.portfolio=row.GetString(12);
                item.p_code=row.GetString(13);
                item.place_code=row.GetString(14);
                item.settlement_date=row.GetDate(15, DateField.DateTime);
                item.settlemented=row.GetString(16);
                item.bank_tax=row.GetDouble(17);
                item.depo_tax=row.GetDouble(18);
                item.i_last_update=row.GetDate(19, DateField.Timestamp);
                item.price_curr=row.GetString(20);
                item.non_exch=row.GetString(21);
                item.comiss=row.GetDouble(22);
                item.fee=row.GetDouble(23);
                item.net_value=row.GetDouble(24);
                item.volume=row.GetDouble(25);
                item.ProfitLoss=row.GetDouble(26);
                // treaty and paper_no are read as integers, as in the balance reply.
                item.treaty=row.GetInt(27);
                item.paper_no=row.GetInt(28);
                item.firm_code=row.GetString(29);
                item.money_rest=row.GetDouble(30);
                // paper_rest is read as an integer while money_rest is a double.
                item.paper_rest=row.GetInt(31);
                list.Add(item);
            }
            // ToArray gives one Trade per row, in row order, and replaces any earlier array.
            Trades=list.ToArray();
        }
    }
}
namespace Replies {
    /// <summary>
    /// The label comes from the caller, unlike the other replies whose labels come from the string
    /// table; the mode is always Normal.
    /// </summary>
    internal class TextReply : TableReplies.TableReply {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TextReply(string label)
            : base(ReplyMode.Normal, label) {
        }

        /// <summary>
        /// Returns the inherited content field as it stands; this class reads no rows and keeps no
        /// copy of its own.
        /// </summary>
        public string Text {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return content; }
        }
    }
}
