/*
 * Maps the table text of a market-info reply to an array of Exchange records. SetContent lets
 * TableReply split the text into rows first. It then fills one Exchange per row from columns 0 to
 * 3 and stores the list, in row order, in Exchanges.
 */
namespace ExchangeReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class ExchangesReply : TableReply
    {
        public ExchangesReply() : base(ReplyModes.ReplyMode.MarketInfo, ResourceStrings.StringTable.GetResource(56))
        {
        }

        private Exchange[] exchanges;

        [LogField(IsArray=true)]
        public Exchange[] Exchanges
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return exchanges;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                exchanges = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // GetRows is only filled by this base call, so it must come before the loop.
            base.SetContent(text);
            List<Exchange> list = new List<Exchange>();
            Exchange exchange;
            foreach (FieldList row in GetRows())
            {
                exchange = new Exchange();
                exchange.ex_code = row.GetString(0);
                exchange.ex_name = row.GetString(1);
                // The date sits in column 2, between the name and the country code, so the column
                // order differs from the order the fields are listed in.
                exchange.i_last_update = row.GetDate(2, DateFields.DateField.Timestamp);
                exchange.country_code = row.GetString(3);
                list.Add(exchange);
            }
            Exchanges = list.ToArray();
        }
    }
}
