using System;
using System.Collections.Generic;

namespace DrameTix.FIX
{
    /// <summary>
    /// A store of tagged FIX values, one field per tag, and of the repeating groups it holds.
    /// The typed properties of messages and groups read and write their tags here, so a value set
    /// through a property reads back through Get*Value of its tag and the other way round. A tag
    /// not set reads as the type's empty value ("" for strings, 0, '\0', DateTime.MinValue);
    /// ContainsField tells whether it is set. Serializable, as the instruments built on it are.
    /// </summary>
    [Serializable]
    public class FIXGroup
    {
        private readonly Dictionary<int, FIXField> fields = new Dictionary<int, FIXField>();
        private readonly Dictionary<int, List<FIXGroup>> groups = new Dictionary<int, List<FIXGroup>>();

        /// <summary>
        /// The fields set. A field set again keeps its place; after a RemoveField, the next new
        /// field may take the removed one's place.
        /// </summary>
        public IEnumerable<FIXField> Fields
        {
            get { return fields.Values; }
        }

        public bool ContainsField(int tag)
        {
            return fields.ContainsKey(tag);
        }

        /// <summary>
        /// Sets the field, replacing any field of the same tag.
        /// </summary>
        public void AddField(FIXField field)
        {
            fields[field.Tag] = field;
        }

        public void RemoveField(int tag)
        {
            fields.Remove(tag);
        }

        private T GetField<T>(int tag) where T : FIXField
        {
            FIXField field;
            fields.TryGetValue(tag, out field);
            return (T)field;
        }

        public string GetStringValue(int tag)
        {
            FIXStringField field = GetField<FIXStringField>(tag);
            return field == null ? "" : field.Value;
        }

        public void SetStringValue(int tag, string value)
        {
            AddField(new FIXStringField(tag, value));
        }

        public char GetCharValue(int tag)
        {
            FIXCharField field = GetField<FIXCharField>(tag);
            return field == null ? '\0' : field.Value;
        }

        public void SetCharValue(int tag, char value)
        {
            AddField(new FIXCharField(tag, value));
        }

        public int GetIntValue(int tag)
        {
            FIXIntField field = GetField<FIXIntField>(tag);
            return field == null ? 0 : field.Value;
        }

        public void SetIntValue(int tag, int value)
        {
            AddField(new FIXIntField(tag, value));
        }

        public double GetDoubleValue(int tag)
        {
            FIXDoubleField field = GetField<FIXDoubleField>(tag);
            return field == null ? 0.0 : field.Value;
        }

        public void SetDoubleValue(int tag, double value)
        {
            AddField(new FIXDoubleField(tag, value));
        }

        public DateTime GetDateTimeValue(int tag)
        {
            FIXDateTimeField field = GetField<FIXDateTimeField>(tag);
            return field == null ? DateTime.MinValue : field.Value;
        }

        public void SetDateTimeValue(int tag, DateTime value)
        {
            AddField(new FIXDateTimeField(tag, value));
        }

        public void SetBoolValue(int tag, bool value)
        {
            AddField(new FIXBoolField(tag, value));
        }

        // Repeating groups, kept per the tag of their count field (NoRelatedSym, NoLegs, ...).
        // The count is the number of groups added; the message classes expose it and the groups.

        protected void AddGroup(int countTag, FIXGroup group)
        {
            List<FIXGroup> list;
            if (!groups.TryGetValue(countTag, out list))
                groups.Add(countTag, list = new List<FIXGroup>());
            list.Add(group);
        }

        protected int GetGroupCount(int countTag)
        {
            List<FIXGroup> list;
            return groups.TryGetValue(countTag, out list) ? list.Count : 0;
        }

        protected FIXGroup GetGroup(int countTag, int index)
        {
            return groups[countTag][index];
        }

        public bool GetBoolValue(int tag)
        {
            FIXBoolField field = GetField<FIXBoolField>(tag);
            return field != null && field.Value;
        }
    }
}
