/*
 * Builds the text of order commands: a base command gathers fields from a subclass and joins them
 * into its content, and an order command keeps a key/value report of parameters that becomes one
 * field of that content. A caller first calls Prepare, which lets the concrete subclass (new,
 * change or delete order) add its order's values and then appends two shared entries. Sign may
 * then render the order's document template with those values, sign the text natively and add the
 * signature as one more entry. GetHeader and GetContent read whatever state those calls have left
 * in the report.
 */
using ResourceStrings;
using RecordKinds;
using ReplyModes;
namespace Commands {
    /// <summary>
    /// Base for outgoing commands: the record kind is always Command, while the reply mode and
    /// label come from the subclass. Content is rebuilt from scratch on every GetContent call.
    /// </summary>
    internal abstract class Command : OutgoingMessages.ReplyBase {
        /// <summary>
        /// Subclasses append their fields in wire order; GetContent passes a fresh empty list on
        /// each call, so fields never pile up across calls.
        /// </summary>
        protected abstract void OnSetFields(Fields.FieldList fields);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Command(ReplyMode mode, string label)
            : base(RecordKind.Command, mode, label) {
        }

        public string Label {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return GetLabel(); }
        }

        /// <summary>
        /// The first line of the command on the wire: its label.
        /// </summary>
        public virtual string GetHeader() {
            return GetLabel();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string GetContent() {
            Fields.FieldList fields=new Fields.FieldList();
            OnSetFields(fields);
            // Fields are joined with the resource-8 string; a single field comes out unchanged and
            // an empty list gives an empty string.
            return string.Join(StringTable.GetResource(8), fields.ToArray());
        }
    }
}
namespace DrameTix.AD.API {
    /// <summary>
    /// Order commands carry a command id and the order object, and all of the order's values travel
    /// as one field built from the parameters report.
    /// </summary>
    internal abstract class OrderCommand : Commands.Command {
        /// <summary>
        /// Filled by OnSetParameters, Prepare and Sign, in that order, and read by Sign and
        /// OnSetFields; it is created empty in the constructor, so neither ever sees null.
        /// </summary>
        protected KeyValueReports.KeyValueReport parameters;
        private int commandId;
        private OrderBase order;

        protected abstract void OnSetParameters();

        protected OrderCommand(int commandId, OrderBase order, string label)
            : base(ReplyMode.Execution, label) {
            CommandID=commandId;
            Order=order;
            parameters=new KeyValueReports.KeyValueReport();
        }

        /// <summary>
        /// The header carries the command id after the label, so the server's reply can name it.
        /// </summary>
        public override string GetHeader() {
            // For commandId 7 and label ChangeOrder the header is ChangeOrder, then the resource-8
            // string, then 7; the same string separates fields in GetContent.
            return GetLabel()+StringTable.GetResource(8)+CommandID;
        }

        public int CommandID {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return commandId; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { commandId=value; }
        }
        [LogFieldAttribute]
        public OrderBase Order {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return order; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set { order=value; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnSetFields(Fields.FieldList fields) {
            // With no parameters nothing is added and the content is empty. Otherwise every entry
            // is joined with the resource-220 string into one field, so GetContent's separator
            // never falls between entries.
            if(parameters.Count>0) {
                fields.Add(string.Join(StringTable.GetResource(220), parameters.ToArray()));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Prepare() {
            // Subclass entries come first, so the two shared entries below always follow them in
            // the report.
            OnSetParameters();
            // Every order type adds these two: the order's is_new_template value and its
            // sign_time, passed with the resource-282 string, the same one used for ch_drop_time.
            parameters.AddEntry(StringTable.GetResource(226), this.Order.is_new_template);
            parameters.AddDateEntry(StringTable.GetResource(260), this.Order.sign_time, StringTable.GetResource(282));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Sign(uint cryptoProviderContext, System.IntPtr certificate) {
            // Only entries already in the report reach the template, so Sign has to follow Prepare
            // for the order's values to be rendered.
            Templating.TemplateExpander expander=new Templating.TemplateExpander();
            foreach(System.Collections.Generic.KeyValuePair<string, string> pair in parameters) {
                expander.Values().Add(pair.Key, pair.Value);
            }
            {
                // Every occurrence of the resource-318 string in the template data is replaced
                // with the resource-0 string before rendering; Replace returns a new string, so
                // the template stored on the order keeps its text.
                string text=expander.Render(this.Order.DocTemplate.data.Replace(StringTable.GetResource(318), StringTable.GetResource(0)));
                // The signature is stored on the order even when it is empty, but only a non-empty
                // one is added to the parameters, so an empty result leaves the content without a
                // signature entry.
                this.Order.sign=Native.Adapi.AdapiNative.MakeSignatureText(cryptoProviderContext, certificate, text);
                if(!string.IsNullOrEmpty(this.Order.sign)) {
                    parameters.AddEntry(StringTable.GetResource(324), this.Order.sign);
                }
            }
        }
    }

    internal class ChangeOrderCommand : OrderCommand {
        public ChangeOrderCommand(int commandId, ChangeOrder order)
            : base(commandId, order, "ChangeOrder") {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnSetParameters() {
            // The cast holds because Order is set only in the constructor, which takes a
            // ChangeOrder.
            ChangeOrder e=(ChangeOrder)this.Order;
            // These leading keys (362 to 522) are the same resource strings NewOrderCommand uses
            // for the same order values.
            parameters.AddEntry(StringTable.GetResource(362), e.acc_code);
            parameters.AddEntry(StringTable.GetResource(382), e.place_code);
            parameters.AddEntry(StringTable.GetResource(406), e.p_code);
            parameters.AddEntry(StringTable.GetResource(422), e.BuySellFlag);
            parameters.AddEntry(StringTable.GetResource(432), e.price_currency);
            parameters.AddDateEntry(StringTable.GetResource(464), e.ch_drop_time, StringTable.GetResource(282));
            parameters.AddEntry(StringTable.GetResource(492), e.user_comments);
            parameters.AddEntry(StringTable.GetResource(522), e.blank);
            // The order number goes in as an integer entry and the prices as doubles, each under
            // separate old and new keys.
            parameters.AddIntEntry(StringTable.GetResource(536), e.ord_no);
            parameters.AddDoubleEntry(StringTable.GetResource(552), e.new_price);
            parameters.AddIntEntry(StringTable.GetResource(574), e.new_paper_qty);
            parameters.AddDoubleEntry(StringTable.GetResource(604), e.old_price);
            parameters.AddIntEntry(StringTable.GetResource(626), e.old_qty);
            // End dates pass the resource-672 string as their third argument, while ch_drop_time
            // and sign_time pass resource 282.
            parameters.AddDateEntry(StringTable.GetResource(644), e.old_end_date, StringTable.GetResource(672));
            parameters.AddDateEntry(StringTable.GetResource(696), e.new_end_date, StringTable.GetResource(672));
        }
    }

    internal class DelOrderCommand : OrderCommand {
        public DelOrderCommand(int commandId, DelOrder order)
            : base(commandId, order, "DelOrder") {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnSetParameters() {
            // Deleting needs only the order number, under the same key (resource 536) as in
            // ChangeOrderCommand; Prepare then adds the two shared entries.
            DelOrder e=(DelOrder)this.Order;
            parameters.AddIntEntry(StringTable.GetResource(536), e.ord_no);
        }
    }

    internal class NewOrderCommand : OrderCommand {
        public NewOrderCommand(int commandId, NewOrder order)
            : base(commandId, order, "NewOrder") {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnSetParameters() {
            NewOrder e=(NewOrder)this.Order;
            parameters.AddEntry(StringTable.GetResource(362), e.acc_code);
            parameters.AddEntry(StringTable.GetResource(382), e.place_code);
            parameters.AddEntry(StringTable.GetResource(406), e.p_code);
            parameters.AddEntry(StringTable.GetResource(422), e.BuySellFlag);
            // Price and quantity use keys 764 and 778, not the old/new keys of a change, and they
            // come before the currency here, unlike in ChangeOrderCommand.
            parameters.AddDoubleEntry(StringTable.GetResource(764), e.price);
            parameters.AddIntEntry(StringTable.GetResource(778), e.paper_qty);
            parameters.AddEntry(StringTable.GetResource(432), e.price_currency);
            parameters.AddDateEntry(StringTable.GetResource(464), e.ch_drop_time, StringTable.GetResource(282));
            parameters.AddEntry(StringTable.GetResource(492), e.user_comments);
            parameters.AddEntry(StringTable.GetResource(522), e.blank);
        }
    }
}
