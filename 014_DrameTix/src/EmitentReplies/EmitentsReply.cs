/*
 * Converts the table text of a market-info reply into an array of Emitent records. SetContent
 * first has TableReply split the text into rows. It then reads columns 0 to 7 of each row into a
 * new Emitent and exposes the result, in row order, through Emitents.
 */
namespace EmitentReplies
{
    using Fields;
    using TableReplies;
    using DrameTix.AD.API;
    using System.Collections.Generic;

    internal class EmitentsReply : TableReply
    {
        public EmitentsReply() : base(ReplyModes.ReplyMode.MarketInfo, ResourceStrings.StringTable.GetResource(42))
        {
        }

        /// <summary>
        /// Null until SetContent has run; then one element per row, and an empty array if the text
        /// held no lines.
        /// </summary>
        private Emitent[] emitents;

        [LogField(IsArray=true)]
        public Emitent[] Emitents
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return emitents;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                emitents = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            base.SetContent(text);
            List<Emitent> list = new List<Emitent>();
            Emitent emitent;
            foreach (FieldList row in GetRows())
            {
                emitent = new Emitent();
                emitent.em_code = row.GetString(0);
                emitent.short_name = row.GetString(1);
                emitent.full_name = row.GetString(2);
                emitent.short_name_eng = row.GetString(3);
                emitent.ind_code = row.GetString(4);
                emitent.www = row.GetString(5);
                emitent.country = row.GetString(6);
                // Only the last column is a date, read in Timestamp form; columns 0 to 6 are all
                // read as strings.
                emitent.i_last_update = row.GetDate(7, DateFields.DateField.Timestamp);
                list.Add(emitent);
            }
            Emitents = list.ToArray();
        }
    }
}
