/*
 * Exposes the five leading columns of the first row of an execution-mode table reply as typed
 * properties. Each getter goes back to the first of the rows that TableReply.SetContent built, so
 * SetContent must run before any property is read, and rows after the first are ignored.
 */
namespace DrameTix.AD.API
{
    using Fields;
    using TableReplies;

    internal class OpMsgIdBlock : TableReply
    {
        public OpMsgIdBlock() : base(ReplyModes.ReplyMode.Execution, ResourceStrings.StringTable.GetResource(100))
        {
        }

        /// <summary>
        /// Every getter reads the row afresh with no caching, so values follow the latest
        /// SetContent; columns map as CommandID 0, Text 1, Status 2, LastMsgFlag 3, Data 4.
        /// </summary>
        public int CommandID
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.GetFirstRow().GetInt(0);
            }
        }

        public string Data
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.GetFirstRow().GetString(4);
            }
        }

        public int LastMsgFlag
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.GetFirstRow().GetInt(3);
            }
        }

        public int Status
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.GetFirstRow().GetInt(2);
            }
        }

        public string Text
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.GetFirstRow().GetString(1);
            }
        }
    }
}
