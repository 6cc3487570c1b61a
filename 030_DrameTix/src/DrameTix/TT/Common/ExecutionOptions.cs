using System;
using System.Collections.Generic;

using DrameTix.FIX;

using Serialization;

namespace DrameTix.TT.Common
{
    /// <summary>
    /// Lets a property grid expand the object into its group properties.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class ExecutionOptions
    {
        /// <summary>
        /// Keyed by group name; names read from serialized text are matched against these keys.
        /// </summary>
        internal Dictionary<string, ExecutionOptionsGroup> groups;

        internal ExecutionOptions()
        {
            groups = new Dictionary<string, ExecutionOptionsGroup>();
        }

        /// <summary>
        /// Returns null rather than throwing for an unknown name.
        /// </summary>
        internal ExecutionOptionsGroup GetGroup(string name)
        {
            ExecutionOptionsGroup group;
            if (!groups.TryGetValue(name, out group))
                return null;
            return group;
        }

        internal string Serialize()
        {
            var sb = new List<string>();
            sb.Add(groups.Count.ToString());
            foreach (var grp in groups)
            {
                sb.Add(grp.Key);
                var fields = grp.Value.Fields;
                sb.Add(fields.Length.ToString());
                foreach (var f in fields)
                {
                    // A group "CME" with two fields becomes the tokens CME, 2, then two tag=value
                    // tokens, so the count always precedes the entries it covers.
                    sb.Add(string.Format("{0}={1}", f.Tag, f.ToInvariantString()));
                }
            }
            return string.Join('\u0001'.ToString(), sb);
        }

        internal void Deserialize(string value)
        {
            // Any bad count, missing token or malformed tag ends parsing silently, and fields
            // already added before the failure stay in their groups.
            try
            {
                var toker = new TokenReader(value.Split('\u0001'));
                var cntGroups = int.Parse(toker.NextToken());
                for (int i = 0; i < cntGroups; i++)
                {
                    var grpName = toker.NextToken();
                    // An unknown name gives null; its fields are still read so the token position
                    // stays aligned, but they are dropped.
                    var grp = GetGroup(grpName);
                    var cntFields = int.Parse(toker.NextToken());
                    for (int j = 0; j < cntFields; j++)
                    {
                        var tokens = toker.NextToken().Split('=');
                        var tag = int.Parse(tokens[0]);
                        var val = tokens[1];
                        // The field type is chosen from the tag number alone.
                        var field = FIXField.Field(EFIXFieldTypes.GetFIXType(tag), tag, val, true);
                        if (grp != null)
                            grp.AddField(field);
                    }
                }
            } 
            catch
            { 
            }
        }

        /// <summary>
        /// Returns empty text rather than the type name.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        } 
    }
}
