/*
 * Holds the shared state of an outgoing reply: a record kind, a reply mode and a label fixed once
 * by the constructor, plus a content string that can be replaced. Kind, mode and label have
 * private setters and public getters, so they never change after construction. SetContent is
 * virtual; TableReply overrides it and calls this version first, so GetContent keeps returning the
 * raw text that was parsed.
 */
namespace OutgoingMessages
{
    internal class ReplyBase
    {
        /// <summary>
        /// Protected so derived classes can reach the raw text directly; it starts as an empty
        /// string rather than null.
        /// </summary>
        protected string content;
        private RecordKinds.RecordKind kind;
        private ReplyModes.ReplyMode mode;
        private string label;

        /// <summary>
        /// The order of the three setter calls does not matter, since each writes only its own
        /// field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected ReplyBase(RecordKinds.RecordKind kind, ReplyModes.ReplyMode mode, string label)
        {
            SetKind(kind);
            SetMode(mode);
            SetLabel(label);
            // Makes GetContent return an empty string, not null, before any SetContent call.
            content = string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public RecordKinds.RecordKind GetKind()
        {
            return kind;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        private void SetKind(RecordKinds.RecordKind value)
        {
            kind = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public ReplyModes.ReplyMode GetMode()
        {
            return mode;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        private void SetMode(ReplyModes.ReplyMode value)
        {
            mode = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public string GetLabel()
        {
            return label;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        private void SetLabel(string value)
        {
            label = value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetContent()
        {
            return content;
        }

        /// <summary>
        /// Only stores the text; overriding classes do their parsing after calling it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void SetContent(string text)
        {
            content = text;
        }
    }
}
