/*
 * Supplies property-grid support for editing a PATSAPI instance's debugging bits and log filter, a
 * converter and drop-down editor for character codes named by Env.GetPartyTypeNames, and a
 * four-level TreeView hierarchy of exchanges, commodities and contracts. DebuggingOption's byte
 * constants are read by reflection in GetOptionNames, and both DebuggingOptionConverter and
 * DebuggingOptionDescriptor work from that table, so a new constant adds a checkbox row and a
 * display name. PatsApiConverter builds one LogTypeDescriptor per nonzero LogType, each toggling a
 * single flag of the shared PATSAPI.LogFilter. The tree is built top-down:
 * ExchangeRootNode.AddExchange creates an ExchangeNode, its AddCommodity creates a CommodityNode,
 * and its AddContract creates a ContractNode, each level keeping a list of its items beside its
 * child nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.PS;

namespace DrameTix.PS
{
    /// <summary>
    /// Each constant from ShowProgramFlowAndMessages to ShowDetailedLogOfIPSocketAndLocking is a
    /// single bit, so they combine with bitwise OR; None and All are the empty and full masks.
    /// </summary>
    public class DebuggingOption
    {
        public const byte None = 0;

        public const byte ShowProgramFlowAndMessages = 1;

        public const byte ShowTrafficToFromHost = 2;

        public const byte ShowTrafficToFromPriceServer = 4;

        public const byte ShowDepthOfMarketFlow = 8;

        public const byte ShowOrderProcessing = 16;

        public const byte WriteProcedureCallLogOnNormalExit = 32;

        public const byte ShowCallsToAPI = 64;

        public const byte ShowDetailedLogOfIPSocketAndLocking = 128;

        /// <summary>
        /// All is the OR of the eight single-bit flags (1+2+4+...+128 = 255).
        /// </summary>
        public const byte All = 255;

        /// <summary>
        /// Returns every byte constant of this class keyed by its value, so enumeration runs in
        /// ascending bit order. SortedList.Add throws if two constants share a value, so each
        /// constant must stay distinct.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SortedList<byte, string> GetOptionNames()
        {
            var sortedList = new SortedList<byte, string>();
            foreach (FieldInfo val in typeof(DebuggingOption).GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                // Only byte-typed fields are taken, so a public static field of another type is
                // ignored.
                if (val.FieldType == typeof(byte))
                {
                    sortedList.Add((byte)val.GetValue(null), val.Name);
                }
            }

            return sortedList;
        }
    }
}

namespace CommodityTree
{
    /// <summary>
    /// Tree node for one commodity, shown with image index 2 and labelled with the commodity's
    /// ContractName.
    /// </summary>
    internal class CommodityNode : TreeNode
    {
        private CommodityStruct commodity;

        /// <summary>
        /// Kept in step with the child ContractNodes; AddContract is the only place either grows.
        /// </summary>
        private List<ContractStruct> contracts;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommodityNode(CommodityStruct o) : base(o.ContractName, 2, 2)
        {
            commodity = o;
            contracts = new List<ContractStruct>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public CommodityStruct Commodity()
        {
            return commodity;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public ICollection<ContractStruct> Contracts()
        {
            // Returns a read-only view over the live list, so contracts added later still appear
            // in it.
            return contracts.AsReadOnly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddContract(ContractStruct o)
        {
            // Records the contract and adds its child node in one step, so list order matches node
            // order.
            contracts.Add(o);
            Nodes.Add(new ContractTree.ContractNode(o));
        }
    }
}

namespace ContractTree
{
    /// <summary>
    /// Leaf node of the tree, shown with image index 3 and labelled with the contract's
    /// ContractDate.
    /// </summary>
    internal class ContractNode : TreeNode
    {
        private ContractStruct contract;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContractNode(ContractStruct o) : base(o.ContractDate, 3, 3)
        {
            contract = o;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public ContractStruct Contract()
        {
            return contract;
        }
    }
}

namespace DebuggingOptionDescriptors
{
    /// <summary>
    /// One boolean row in the grid for a single DebuggingOption bit; option holds that bit and api
    /// is the PATSAPI whose DebuggingOption byte it changes.
    /// </summary>
    internal class DebuggingOptionDescriptor : PropertyDescriptor
    {
        private PATSAPI api;

        private byte option;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebuggingOptionDescriptor(PATSAPI o, byte s, string t) : base(t, null)
        {
            api = o;
            option = s;
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                throw new Exception(ResourceLookup.Messages.GetString(0));
            }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(bool);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object o)
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object o)
        {
            throw new Exception(ResourceLookup.Messages.GetString(0));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object o)
        {
            // The component passed in is the byte value being expanded; e.g. value 5 with option 4
            // gives 5 & 4 = 4, so true, and with option 2 gives 0, so false.
            return ((byte)o & option) == option;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object o, object s)
        {
            // Setting ORs the bit into api.DebuggingOption and returns; clearing falls through to
            // the mask below.
            if ((bool)s)
            {
                api.DebuggingOption |= option;
                return;
            }

            // 255 - option clears only that bit because option is a single bit, e.g. option 4
            // gives mask 251, so 13 becomes 9.
            api.DebuggingOption &= (byte)(255 - option);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object o)
        {
            // Only set bits count as non-default, so the grid shows them in bold and cleared bits
            // as default.
            return (bool)GetValue(o);
        }

        public override AttributeCollection Attributes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Attribute[] array = new Attribute[1];
                // Repaint makes the grid redraw after a toggle, so the parent row's summary text
                // from DebuggingOptionConverter.ConvertTo is rebuilt.
                array[0] = new RefreshPropertiesAttribute(RefreshProperties.Repaint);
                return new AttributeCollection(array);
            }
        }

        public override string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Counts how many right shifts reach zero to get the bit index, e.g. option 16
                // shifts 16→8→4→2→1→0 for index 4, and option 1 gives index 0.
                int num = option;
                int num2 = 0;
                while ((num = num >> 1) > 0)
                {
                    num2++;
                }

                return string.Format(ResourceLookup.Messages.GetString(90), num2, option);
            }
        }
    }
}

namespace DebuggingOptionConverters
{
    /// <summary>
    /// Shows the debugging byte as text and expands it into one checkbox per flag.
    /// </summary>
    internal class DebuggingOptionConverter : ExpandableObjectConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext o, Type s)
        {
            return s == typeof(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext o, CultureInfo s, object t, Type u)
        {
            SortedList<byte, string> sortedList = DebuggingOption.GetOptionNames();
            var option = (byte)t;
            // An exact match returns a single name, which covers None for 0, All for 255 and any
            // lone flag.
            if (sortedList.ContainsKey(option))
            {
                return sortedList[option];
            }

            var list = new List<string>();
            using (IEnumerator<KeyValuePair<byte, string>> enumerator = sortedList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<byte, string> keyValuePair = enumerator.Current;
                    // Otherwise every single-bit flag contained in the value is listed in
                    // ascending order, e.g. 5 yields ShowProgramFlowAndMessages then
                    // ShowTrafficToFromPriceServer; None and All are skipped since they would
                    // always match or never fit.
                    if (keyValuePair.Key != 0 && keyValuePair.Key != byte.MaxValue && (option & keyValuePair.Key) == keyValuePair.Key)
                    {
                        list.Add(keyValuePair.Value);
                    }
                }
            }

            return string.Join(ResourceLookup.Messages.GetString(132), list.ToArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext o, object s, Attribute[] t)
        {
            var list = new List<PropertyDescriptor>();
            using (IEnumerator<KeyValuePair<byte, string>> enumerator = DebuggingOption.GetOptionNames().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<byte, string> keyValuePair = enumerator.Current;
                    // None and All are masks, not bits, so they get no checkbox row.
                    if (keyValuePair.Key != 0 && keyValuePair.Key != 255)
                    {
                        // The context's instance is passed through as PATSAPI, giving null when it
                        // is some other type.
                        list.Add(new DebuggingOptionDescriptors.DebuggingOptionDescriptor(o.Instance as PATSAPI, keyValuePair.Key, keyValuePair.Value));
                    }
                }
            }

            return new PropertyDescriptorCollection(list.ToArray());
        }
    }
}

namespace CharCodeConverters
{
    internal class CharCodeConverter : TypeConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext o, Type s)
        {
            return s == typeof(string);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext o, CultureInfo s, object t, Type u)
        {
            // Maps a party-type character to its display name; a character missing from
            // Env.GetPartyTypeNames raises ArgumentException rather than showing a blank.
            var c = (char)t;
            string result = "";
            if (!Env.GetPartyTypeNames().TryGetValue(c, out result))
            {
                throw new ArgumentException(string.Format(ResourceLookup.Messages.GetString(142), t));
            }

            return result;
        }
    }
}

namespace CharCodeEditors
{
    internal class CharCodeSelectorEditor : ObjectSelectorEditor
    {
        public override bool IsDropDownResizable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void FillTreeWithData(Selector o, ITypeDescriptorContext s, IServiceProvider t)
        {
            // Without a context or instance there is no current value to read, so the selector is
            // left as it is.
            if (s != null && s.Instance != null)
            {
                o.Clear();
                foreach (KeyValuePair<char, string> keyValuePair in Env.GetPartyTypeNames())
                {
                    o.AddNode(keyValuePair.Value, keyValuePair.Key, null);
                }

                // Sorting happens before selection so the node that gets selected is the one left
                // in the displayed list.
                o.Sort();
                var current = (char)s.PropertyDescriptor.GetValue(s.Instance);
                foreach (ObjectSelectorEditor.SelectorNode selectorNode in o.Nodes)
                {
                    // SelectorNode.value holds the boxed char added above, so Equals matches by
                    // character value.
                    if (selectorNode.value.Equals(current))
                    {
                        o.SelectedNode = selectorNode;
                        break;
                    }
                }
            }
        }
    }
}

namespace ExchangeTree
{
    /// <summary>
    /// Tree node for one exchange, shown with image index 1, keeping commodities both as a list and
    /// as a name-keyed dictionary of their nodes.
    /// </summary>
    internal class ExchangeNode : TreeNode
    {
        private ExchangeStruct exchange;

        private List<CommodityStruct> commodities;

        private Dictionary<string, CommodityTree.CommodityNode> commodityNodes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeNode(ExchangeStruct o) : base(o.Name, 1, 1)
        {
            exchange = o;
            commodities = new List<CommodityStruct>();
            commodityNodes = new Dictionary<string, CommodityTree.CommodityNode>();
        }

        [SpecialName]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeStruct Exchange()
        {
            return exchange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public ICollection<CommodityStruct> Commodities()
        {
            return commodities.AsReadOnly();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddCommodity(CommodityStruct o)
        {
            commodities.Add(o);
            var commodityNode = new CommodityTree.CommodityNode(o);
            // Dictionary.Add throws on a repeated ContractName, so each commodity under one
            // exchange must have a distinct ContractName.
            commodityNodes.Add(o.ContractName, commodityNode);
            Nodes.Add(commodityNode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommodityTree.CommodityNode GetContractNode(string o)
        {
            // Looks up the CommodityNode by ContractName and throws KeyNotFoundException if
            // AddCommodity was never called for that name.
            return commodityNodes[o];
        }
    }
}

namespace LogTypeDescriptors
{
    /// <summary>
    /// One boolean grid row for a single LogType flag in api.LogFilter.
    /// </summary>
    internal class LogTypeDescriptor : PropertyDescriptor
    {
        private PATSAPI api;

        private LogType logType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogTypeDescriptor(PATSAPI o, LogType s) : base(s.ToString(), null)
        {
            api = o;
            logType = s;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool CanResetValue(object o)
        {
            return false;
        }

        public override Type ComponentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(LogType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object GetValue(object o)
        {
            // Reads from api.LogFilter directly rather than from the component argument.
            return api.LogFilter.HasFlag(logType);
        }

        public override bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(bool);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ResetValue(object o)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetValue(object o, object s)
        {
            if ((bool)s)
            {
                PATSAPI patsapi = api;
                // The OR is done on ints and narrowed to byte before going back to LogType.
                patsapi.LogFilter = (LogType)((byte)((int)patsapi.LogFilter | (int)logType));
                return;
            }

            PATSAPI patsapi2 = api;
            // Clearing ANDs with the complement of the flag, leaving every other flag as it was.
            patsapi2.LogFilter = (LogType)((byte)((int)patsapi2.LogFilter & (int)(~(int)logType)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool ShouldSerializeValue(object o)
        {
            // True when the flag's current state differs from its default, where System and
            // Execution default to on and every other type to off; e.g. System turned off gives
            // true XOR false = true.
            return (LogType.System | LogType.Execution).HasFlag(logType) ^ api.LogFilter.HasFlag(logType);
        }
    }
}

namespace PatsApiConverters
{
    internal class PatsApiConverter : ExpandableObjectConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext o, object s, Attribute[] t)
        {
            // Only a PATSAPI instance gets per-flag rows; any other context uses the base
            // expandable behaviour.
            if (o != null && o.Instance is PATSAPI)
            {
                var patsapi = (PATSAPI)o.Instance;
                var propertyDescriptorCollection = new PropertyDescriptorCollection(null);
                foreach (LogType logType in Enum.GetValues(typeof(LogType)))
                {
                    // The zero LogType value is a mask, not a flag, so it gets no row.
                    if ((byte)logType != 0)
                    {
                        propertyDescriptorCollection.Add(new LogTypeDescriptors.LogTypeDescriptor(patsapi, logType));
                    }
                }

                return propertyDescriptorCollection;
            }

            return base.GetProperties(o, s, t);
        }
    }
}

namespace ExchangeTreeNodes
{
    /// <summary>
    /// Top of the tree, labelled with the literal text Exchanges and image index 0; exchanges are
    /// keyed by Name.
    /// </summary>
    internal class ExchangeRootNode : TreeNode
    {
        private List<ExchangeStruct> exchanges;

        private Dictionary<string, ExchangeTree.ExchangeNode> exchangeNodes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeRootNode() : base("Exchanges", 0, 0)
        {
            exchanges = new List<ExchangeStruct>();
            exchangeNodes = new Dictionary<string, ExchangeTree.ExchangeNode>();
        }

        public ICollection<ExchangeStruct> Exchanges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return exchanges.AsReadOnly();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddExchange(ExchangeStruct o)
        {
            exchanges.Add(o);
            var exchangeNode = new ExchangeTree.ExchangeNode(o);
            // Dictionary.Add throws on a repeated exchange Name, so every exchange must have a
            // distinct Name.
            exchangeNodes.Add(o.Name, exchangeNode);
            Nodes.Add(exchangeNode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeTree.ExchangeNode GetExchangeNode(string o)
        {
            // Throws KeyNotFoundException for a name that was never passed to AddExchange.
            return exchangeNodes[o];
        }
    }
}
