/*
 * Collection of Template objects keyed by their Name and kept in a SortedList, so enumeration and
 * Names both come out sorted by name. Add rejects a name that is already present. The indexer
 * setter inserts or replaces instead.
 */
using System.Runtime.CompilerServices;

#region Using Directives

using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;


#endregion

namespace DrameTix.Shared.Data.Import.CSV
{
    public class TemplateCollection : ICollection, IEnumerable
    {
        private SortedList templates;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TemplateCollection()
        {
            templates = new SortedList();
        }
        public bool IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return templates.IsSynchronized; }
        }
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return templates.Count; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index) {
            // This copies the SortedList's DictionaryEntry pairs, not bare Template objects as
            // GetEnumerator yields.
            templates.CopyTo(array, index);
        }
        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return templates.SyncRoot; }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator GetEnumerator() { return templates.Values.GetEnumerator(); }
        /// <summary>
        /// SortedList.Add throws ArgumentException if a template with the same Name is already
        /// stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(Template template) { templates.Add(template.Name, template); }
        public Template this[string name]
        {
            // An unknown name gives null rather than an exception.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return templates[name] as Template; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { templates[value.Name] = value; }
        }
        public string[] Names
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new ArrayList(templates.Keys).ToArray(typeof(string)) as string[]; }
        }
    }
}
