/*
 * Base for replies that carry a table. SetContent stores the raw text through ReplyBase, cuts it
 * into lines with LineSplitter and each line into fields, and keeps one FieldList per line.
 * Derived classes call SetContent and then read GetRows or GetFirstRow.
 */
namespace TableReplies
{
    using OutgoingMessages;
    using Fields;
    using System;
    using FieldLists;
    using TextParsing;

    internal class TableReply : ReplyBase
    {
        /// <summary>
        /// Null until SetContent; each call assigns a fresh collection, dropping earlier rows.
        /// </summary>
        private FieldListCollection rows;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected TableReply(ReplyModes.ReplyMode mode, string label) : base(RecordKinds.RecordKind.Table, mode, label)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string GetTableLabel()
        {
            return GetLabel();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        protected FieldListCollection GetRows()
        {
            return rows;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        protected FieldList GetFirstRow()
        {
            // Needs SetContent to have run with at least one non-empty line.
            return rows[0];
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void SetContent(string text)
        {
            base.SetContent(text);
            rows = new FieldListCollection();
            LineSplitter splitter = new LineSplitter(text);
            foreach (string line in splitter.SplitLines())
            {
                // Only the first character of the resource string separates fields, and empty
                // fields are kept, so a trailing separator adds an empty last field.
                rows.Add(new FieldList(line.Split(new char[] { ResourceStrings.StringTable.GetResource(8)[0] })));
            }
        }
    }
}
