/*
 * Presents an ArrayList in reverse of its storage order. The indexer, RemoveAt and Insert map
 * logical index i to storage index Count - i - 1, Add stores at the storage front, so the item
 * appears last, and Sort leaves the logical view ascending.
 */
using System;
using System.Collections;

namespace ReversedCollections
{
	internal class ReversedArrayList : ArrayList
	{
		public ReversedArrayList()
		{
		}

		public override int Add(object o)
		{
			base.Insert(0, o);
			return 0;
		}

		public override void Sort()
		{
			base.Sort();
			this.Reverse();
		}

		public override void RemoveAt(int index)
		{
			base.RemoveAt(this.Count - index - 1);
		}

		public override object this[int index]
		{
			get { return base[this.Count - index - 1]; }
			set { base[this.Count - index - 1] = value; }
		}

		public override void Insert(int index, object o)
		{
			base.Insert(this.Count - index, o);
		}
	}
}
