/*
 * Keeps BarFactoryItem objects in a wrapped ArrayList that is re-sorted on each typed Add. The
 * Editor attribute gives the designer BarFactoryItemListEditor for editing it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using DrameTix.Data;
using DrameTix.Providers.Design;

namespace DrameTix.Providers {
	[
	Editor(typeof(BarFactoryItemListEditor), typeof(UITypeEditor))
	]
	public class BarFactoryItemList : IList, ICollection, IEnumerable {

		ArrayList innerList;

		public BarFactoryItemList() {
			innerList = new ArrayList();
		}

		public bool IsReadOnly {
			get { return innerList.IsReadOnly; }
		}

		/// <summary>
		/// Setting by index is refused, so items enter only through Add or Insert.
		/// </summary>
		object IList.this[int index] {
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		public void RemoveAt(int index) {
			innerList.RemoveAt(index);
		}

		/// <summary>
		/// Inserts without re-sorting, so sorted order holds only for items that come in through
		/// Add.
		/// </summary>
		public void Insert(int index, object value) {
			innerList.Insert(index, value);
		}

		public void Remove(object value) {
			innerList.Remove(value);
		}

		public bool Contains(object value) {
			return innerList.Contains(value);
		}

		public void Clear() {
			innerList.Clear();
		}

		public int IndexOf(object value) {
			return innerList.IndexOf(value);
		}

		/// <summary>
		/// Because of the as cast, a value that isn't a BarFactoryItem reaches the typed Add as
		/// null.
		/// </summary>
		int IList.Add(object value) {
			return Add(value as BarFactoryItem);
		}

		public bool IsFixedSize {
			get { return innerList.IsFixedSize; }
		}

		public bool IsSynchronized {
			get { return innerList.IsSynchronized; }
		}

		public int Count {
			get { return innerList.Count; }
		}

		public void CopyTo(Array array, int index) {
			innerList.CopyTo(array, index);
		}

		public object SyncRoot {
			get { return innerList.SyncRoot; }
		}

		public IEnumerator GetEnumerator() {
			return innerList.GetEnumerator();
		}

		/// <summary>
		/// Appends, sorts the whole list by the items' IComparable order and returns the item's new
		/// index; adding b to [a, c] gives [a, b, c] and returns 1.
		/// </summary>
		public int Add(BarFactoryItem item) {
			innerList.Add(item);
			innerList.Sort();
			return innerList.IndexOf(item);
		}

		public int Add(BarType barType, long barSize, bool enabled) {
			return Add(new BarFactoryItem(barType, barSize, enabled));
		}

		public BarFactoryItem this[int index] {
			get { return innerList[index] as BarFactoryItem; }
		}
	}
}
