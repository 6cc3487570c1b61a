/*
 * Reads market-info reply text into an array of Paper records. SetContent first lets TableReply
 * split the text into rows. It then maps the 34 columns of each row, indexed 0 to 33, onto a new
 * Paper and stores them in row order in Papers, replacing any earlier array.
 */
namespace PaperReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class PapersReply : TableReply
    {
        public PapersReply() : base(ReplyModes.ReplyMode.MarketInfo, ResourceStrings.StringTable.GetResource(122))
        {
        }

        /// <summary>
        /// Null until SetContent runs; an empty array when no lines were parsed.
        /// </summary>
        private Paper[] papers;

        [LogField(IsArray=true)]
        public Paper[] Papers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return papers;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                papers = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            // Must run before GetRows, since only this base call builds the rows.
            base.SetContent(text);
            List<Paper> list = new List<Paper>();
            Paper paper;
            foreach (FieldList row in GetRows())
            {
                paper = new Paper();
                // Column positions are fixed and switch between decimal and hex literals while
                // counting up by one: 15, 0x10 (16) to 0x13 (19), 20, 0x15 (21) to 0x1d (29), 30,
                // 0x1f (31) to 0x21 (33).
                paper.paper_no = row.GetInt(0);
                paper.p_code = row.GetString(1);
                paper.place_code = row.GetString(2);
                paper.ts_p_code = row.GetString(3);
                paper.board_code = row.GetString(4);
                paper.lot_size = row.GetInt(5);
                paper.decimals = row.GetInt(6);
                paper.nkd = row.GetDouble(7);
                paper.cup_size = row.GetDouble(8);
                // Coupon and maturity dates (columns 9 and 12) use Formatted, while i_last_update
                // and create_date (columns 15 and 26) use Timestamp.
                paper.cup_date = row.GetDate(9, DateFields.DateField.Formatted);
                paper.cup_period = row.GetInt(10);
                paper.nominal = row.GetDouble(11);
                paper.mat_date = row.GetDate(12, DateFields.DateField.Formatted);
                paper.allow_pawn = row.GetString(13);
                paper.sum_limit = row.GetDouble(14);
                paper.i_last_update = row.GetDate(15, DateFields.DateField.Timestamp);
                paper.expired = row.GetString(0x10);
                paper.allow_short = row.GetString(0x11);
                paper.firm_code = row.GetString(0x12);
                // Columns 19 to 24 hold six mk values as short and long pairs, in the order plain,
                // min and repo.
                paper.mk_short = row.GetDouble(0x13);
                paper.mk_long = row.GetDouble(20);
                paper.mk_short_min = row.GetDouble(0x15);
                paper.mk_long_min = row.GetDouble(0x16);
                paper.mk_short_repo = row.GetDouble(0x17);
                paper.mk_long_repo = row.GetDouble(0x18);
                paper.price_step = row.GetDouble(0x19);
                paper.create_date = row.GetDate(0x1a, DateFields.DateField.Timestamp);
                paper.base_paper_no = row.GetInt(0x1b);
                paper.just_inserted = row.GetInt(0x1c);
                paper.go_buy = row.GetDouble(0x1d);
                paper.go_sell = row.GetDouble(30);
                paper.go_covered = row.GetDouble(0x1f);
                paper.go_uncovered = row.GetDouble(0x20);
                paper.price_step_cost = row.GetDouble(0x21);
                list.Add(paper);
            }
            Papers = list.ToArray();
        }
    }
}
