/*
 * Writes instrument tickers out as XML. TickerXmlDocument is rooted at a "data" element and
 * reaches its "tickers" list node through GetChildNode. The list's Add appends one "ticker" child
 * for each Ticker and copies every field into a named value element. TickerXmlNode maps each field
 * to a child element through a typed getter (string, Int32, double or DateTime), so a field's
 * element name and value type are fixed by its property.
 */
using System;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel.Design;

using DrameTix.Providers;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.Xml;
 
namespace DrameTix.TorroDor.Design
{
    internal class TickerListXmlNode : ListXmlNode<TickerXmlNode>
    {
        public override string NodeName
        {
            // The element name the list node is written under, inside the document's "data" root.
            get { return "tickers"; }
        }

        /// <summary>
        /// Appends a fresh ticker element and copies the thirteen Ticker fields one by one; the
        /// values are copied as given and none of them is checked here.
        /// </summary>
        public void Add(Ticker ticker)
        {
            TickerXmlNode record = AppendChildNode();
            record.Symbol.Value = ticker.Symbol;
            record.ShortName.Value = ticker.ShortName;
            record.LongName.Value = ticker.LongName;
            record.Type.Value = ticker.Type;
            record.Decimals.Value = ticker.Decimals;
            record.LotSize.Value = ticker.LotSize;
            record.Punkt.Value = ticker.Punkt;
            record.Step.Value = ticker.Step;
            record.SecExtId.Value = ticker.SecExtId;
            record.SecExchName.Value = ticker.SecExchName;
            record.ExpiryDate.Value = ticker.ExpiryDate;
            record.DaysBeforeExpiry.Value = ticker.DaysBeforeExpiry;
            record.Strike.Value = ticker.Strike;

        }
    }

    internal class TickerXmlDocument : XmlDocumentBase
    {
        /// <summary>
        /// The root element name passed to the base class; the tickers list sits under it.
        /// </summary>
        public TickerXmlDocument()
            : base("data")
        {
        }

        public TickerListXmlNode Tickers
        {
            get { return GetChildNode<TickerListXmlNode>(); }
        }
    }

    /// <summary>
    /// One ticker record. Each property returns the child element with the fixed name shown, so
    /// renaming a string here changes the XML that is written.
    /// </summary>
    internal class TickerXmlNode : XmlNodeBase
    {
        public override string NodeName
        {
            get { return "ticker"; }
        }

        public StringValueXmlNode Symbol
        {
            get { return GetStringValueNode("symbol"); }
        }

        public StringValueXmlNode ShortName
        {
            get { return GetStringValueNode("short_name"); }
        }

        public StringValueXmlNode LongName
        {
            get { return GetStringValueNode("long_name"); }
        }

        public StringValueXmlNode Type
        {
            get { return GetStringValueNode("type"); }
        }

        public Int32ValueXmlNode Decimals
        {
            get { return GetInt32ValueNode("decimals"); }
        }

        public Int32ValueXmlNode LotSize
        {
            get { return GetInt32ValueNode("lot_size"); }
        }

        /// <summary>
        /// Punkt and Step are stored as doubles, while Decimals and LotSize are Int32 values.
        /// </summary>
        public DoubleValueXmlNode Punkt
        {
            get { return GetDoubleValueNode("punkt"); }
        }

        public DoubleValueXmlNode Step
        {
            get { return GetDoubleValueNode("step"); }
        }
 
        public StringValueXmlNode SecExtId
        {
            get { return GetStringValueNode("sec_ext_id"); }
        }

        public StringValueXmlNode SecExchName
        {
            get { return GetStringValueNode("sec_exch_name"); }
        }

        /// <summary>
        /// The expiry is kept as a DateTime element, and the days before expiry as a separate
        /// double.
        /// </summary>
        public DateTimeValueXmlNode ExpiryDate
        {
            get { return GetDateTimeValueNode("expiry_date"); }
        }

        public DoubleValueXmlNode DaysBeforeExpiry
        {
            get { return GetDoubleValueNode("days_before_expiry"); }
        }

        public DoubleValueXmlNode Strike
        {
            get { return GetDoubleValueNode("strike"); }
        }

    }

}
