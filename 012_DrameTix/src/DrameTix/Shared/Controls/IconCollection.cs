/*
 * Typed list of Icon objects built on CollectionBase; the Editor attribute makes the designer edit
 * it through IconCollectionEditor.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Shared.Controls;

namespace DrameTix.Shared.Controls
{
	[Editor(typeof(IconCollectionEditor), typeof(UITypeEditor))]
	public class IconCollection : CollectionBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public IconCollection()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(Icon icon)
		{
			base.List.Add(icon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void AddRange(Icon[] icons)
		{
			foreach (Icon icon in icons)
			{
				this.Add(icon);
			}
		}

		public Icon this[int index]
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The as cast yields null for a stored entry that is not an Icon; an out-of-range
				// index throws from the underlying list.
				return base.List[index] as Icon;
			}
		}
	}
}
