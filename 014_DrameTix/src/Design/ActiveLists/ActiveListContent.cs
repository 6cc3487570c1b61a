/*
 * Turns a market-info table reply into an array of Active records. The base TableReply receives
 * the raw content first. SetContent then maps each row's columns by fixed position onto Active
 * fields and publishes the result through Actives, which the trace logger can expand element by
 * element.
 */
namespace Design.ActiveLists
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using DrameTix.AD.API;
    using TableReplies;
    using Fields;
    using DateFields;

    internal class ActiveListContent : TableReply
    {
        /// <summary>
        /// Fixes the reply mode to MarketInfo and passes a resource string to the base reply; the
        /// constructor does nothing else.
        /// </summary>
        public ActiveListContent() : base(ReplyModes.ReplyMode.MarketInfo, ResourceStrings.StringTable.GetResource(4694))
        {
        }

        private Active[] actives;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetContent(string content)
        {
            // Hands the raw content to TableReply before the rows are read back with GetRows.
            base.SetContent(content);
            List<Active> actives = new List<Active>();
            foreach (FieldList node in this.GetRows())
            {
                // Columns are read by position, 0 through 18 (0x10, 0x11 and 0x12 are 16, 17 and
                // 18). Column 5 is read as a date-time and column 13 as a date only, so inserting
                // or reordering a column in the reply shifts every later field.
                actives.Add(new Active { p_code = node.GetString(0), p_name = node.GetString(1), ANSI_name = node.GetString(2), expared = node.GetString(3), serial_group = node.GetString(4), i_last_update = node.GetDate(5, DateField.DateTime), em_code = node.GetString(6), at_code = node.GetString(7), emission_no = node.GetInt(8), transh_no = node.GetInt(9), at_name = node.GetString(10), reg_code = node.GetString(11), buyback_price = node.GetDouble(12), buyback_date = node.GetDate(13, DateField.Date), nominal_curr = node.GetString(14), Multiplier = node.GetInt(15), divid = node.GetInt(0x10), strike = node.GetDouble(0x11), contr_descr = node.GetString(0x12) });
            }
            // Replaces the whole array on each call; the setter is private, so only SetContent
            // fills it.
            this.Actives = actives.ToArray();
        }

        /// <summary>
        /// IsArray makes TraceLog.FormatMessage log each element's simple properties instead of the
        /// array object itself.
        /// </summary>
        [LogField(IsArray=true)]
        public Active[] Actives
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.actives;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.actives = value;
            }
        }
    }
}
