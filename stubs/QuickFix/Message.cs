// Stand-in for the old QuickFix .NET API's messages: fields and repeating groups kept in the order
// they are set, written and read as FIX tag=value text with the body length and checksum.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace QuickFix
{
    public class FieldNotFound : Exception
    {
        public FieldNotFound(int tag) : base("Field not found: " + tag)
        {
        }
    }

    /// <summary>
    /// Fields by tag in the order first set, and the groups under their count tags.
    /// </summary>
    public partial class FieldMap
    {
        private protected List<int> order = new List<int>();
        private Dictionary<int, string> values = new Dictionary<int, string>();
        private Dictionary<int, List<Group>> groups = new Dictionary<int, List<Group>>();

        public void setField(Field field)
        {
            setString(field.getField(), field.getString());
        }

        public void set(Field field)
        {
            setField(field);
        }

        public void setString(int tag, string value)
        {
            if (!values.ContainsKey(tag))
                order.Add(tag);
            values[tag] = value;
        }

        public void setInt(int tag, int value)
        {
            setField(new IntField(tag, value));
        }

        public void setChar(int tag, char value)
        {
            setField(new CharField(tag, value));
        }

        public void setDouble(int tag, double value)
        {
            setField(new DoubleField(tag, value));
        }

        public bool isSetField(int tag)
        {
            return values.ContainsKey(tag);
        }

        public string getString(int tag)
        {
            string value;
            if (!values.TryGetValue(tag, out value))
                throw new FieldNotFound(tag);
            return value;
        }

        public char getChar(int tag)
        {
            string value = getString(tag);
            return value.Length == 0 ? '\0' : value[0];
        }

        public int getInt(int tag)
        {
            return int.Parse(getString(tag), CultureInfo.InvariantCulture);
        }

        public double getDouble(int tag)
        {
            return double.Parse(getString(tag), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adds a copy of the group and sets its count field.
        /// </summary>
        public void addGroup(Group group)
        {
            List<Group> list;
            if (!groups.TryGetValue(group.getField(), out list))
                groups.Add(group.getField(), list = new List<Group>());
            list.Add(group.copy());
            setInt(group.getField(), list.Count);
        }

        /// <summary>
        /// Fills the group with the fields of the num-th group (from 1) under its count tag.
        /// </summary>
        public Group getGroup(uint num, Group group)
        {
            List<Group> list;
            if (!groups.TryGetValue(group.getField(), out list) || num < 1 || num > list.Count)
                throw new FieldNotFound(group.getField());
            group.copyFrom(list[(int)num - 1]);
            return group;
        }

        internal void copyFrom(FieldMap other)
        {
            order = new List<int>(other.order);
            values = new Dictionary<int, string>(other.values);
            groups = new Dictionary<int, List<Group>>();
            foreach (KeyValuePair<int, List<Group>> pair in other.groups)
                groups.Add(pair.Key, new List<Group>(pair.Value));
        }

        /// <summary>
        /// The group a count tag of this message or group stands for, or null; the message classes
        /// name their groups here so that they are read back as groups.
        /// </summary>
        protected virtual Group newGroup(int countTag)
        {
            return null;
        }

        internal virtual void write(StringBuilder text)
        {
            foreach (int tag in order)
                write(text, tag);
        }

        protected void write(StringBuilder text, int tag)
        {
            text.Append(tag).Append('=').Append(values[tag]).Append(Message.SOH);
            List<Group> list;
            if (groups.TryGetValue(tag, out list))
                foreach (Group group in list)
                    group.write(text);
        }

        /// <summary>
        /// Reads fields from position on while this map takes them (see Group.takes), with the
        /// groups of the count tags that newGroup knows.
        /// </summary>
        internal void read(List<KeyValuePair<int, string>> fields, ref int position)
        {
            while (position < fields.Count && takes(fields[position].Key))
            {
                KeyValuePair<int, string> field = fields[position++];
                setString(field.Key, field.Value);
                Group template = newGroup(field.Key);
                if (template == null)
                    continue;
                int count;
                int.TryParse(field.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out count);
                List<Group> list = new List<Group>();
                for (int i = 0; i < count && position < fields.Count && fields[position].Key == template.getDelimiter(); i++)
                {
                    Group group = template.copy();
                    group.read(fields, ref position);
                    list.Add(group);
                }
                groups[field.Key] = list;
            }
        }

        protected virtual bool takes(int tag)
        {
            return true;
        }
    }

    /// <summary>
    /// One repeating group: its count tag, its first (delimiter) tag and the tags it holds.
    /// </summary>
    public class Group : FieldMap, IDisposable
    {
        private readonly int field;
        private readonly int delim;
        private readonly int[] members;

        public Group(int field, int delim, int[] members)
        {
            this.field = field;
            this.delim = delim;
            this.members = members;
        }

        public int getField()
        {
            return field;
        }

        public int getDelimiter()
        {
            return delim;
        }

        internal Group copy()
        {
            Group group = (Group)MemberwiseClone();
            group.copyFrom(this);
            return group;
        }

        internal override void write(StringBuilder text)
        {
            // The delimiter goes first, whatever order the fields were set in.
            if (isSetField(delim))
                write(text, delim);
            foreach (int tag in order)
                if (tag != delim)
                    write(text, tag);
        }

        private bool started;

        protected override bool takes(int tag)
        {
            // A group ends at a tag it does not hold, or where the next group's delimiter starts.
            if (tag == delim)
            {
                if (started)
                    return false;
                started = true;
                return true;
            }
            return started && Array.IndexOf(members, tag) >= 0;
        }

        public void Dispose()
        {
        }
    }

    public class Header : FieldMap
    {
        // Standard header tags: BeginString, BodyLength, MsgType, SenderCompID, TargetCompID,
        // MsgSeqNum, SendingTime, PossDupFlag and the sub and location ids.
        internal static readonly int[] Tags = { 8, 9, 35, 49, 56, 34, 52, 43, 97, 122, 50, 57, 115, 116, 128, 129, 142, 143, 144, 145 };
    }

    public class Message : FieldMap
    {
        internal const char SOH = '\x01';

        private Header header = new Header();

        public Message()
        {
        }

        /// <summary>
        /// Reads a message from its FIX text (header, body and trailer); the checksum is not checked.
        /// </summary>
        public Message(string text)
        {
            setString(text);
        }

        public Header getHeader()
        {
            return header;
        }

        public void setString(string text)
        {
            List<KeyValuePair<int, string>> body = new List<KeyValuePair<int, string>>();
            foreach (string pair in text.Split(new char[] { SOH }, StringSplitOptions.RemoveEmptyEntries))
            {
                int equals = pair.IndexOf('=');
                int tag;
                if (equals < 0 || !int.TryParse(pair.Substring(0, equals), NumberStyles.None, CultureInfo.InvariantCulture, out tag))
                    throw new FormatException("Not a FIX field: " + pair);
                string value = pair.Substring(equals + 1);
                if (Array.IndexOf(Header.Tags, tag) >= 0)
                    header.setString(tag, value);
                else if (tag != 10)
                    body.Add(new KeyValuePair<int, string>(tag, value));
            }
            int position = 0;
            read(body, ref position);
        }

        /// <summary>
        /// The FIX text: BeginString, BodyLength and MsgType first, then the rest of the header,
        /// the body and the checksum.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            foreach (int tag in Header.Tags)
                if (tag > 9 && header.isSetField(tag))
                    text.Append(tag).Append('=').Append(header.getString(tag)).Append(SOH);
            write(text);
            string begin = "8=" + (header.isSetField(8) ? header.getString(8) : "") + SOH + "9=" + text.Length + SOH;
            text.Insert(0, begin);
            int sum = checkSum(text.ToString());
            return text.Append("10=").Append(sum.ToString("000")).Append(SOH).ToString();
        }

        /// <summary>
        /// The sum of the characters (bytes) modulo 256.
        /// </summary>
        public static int checkSum(string text)
        {
            int sum = 0;
            foreach (char c in text)
                sum += c;
            return sum % 256;
        }
    }
}
