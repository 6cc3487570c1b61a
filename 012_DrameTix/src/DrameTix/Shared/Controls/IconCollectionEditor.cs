/*
 * Designer collection editor that creates each new Icon item by letting the user pick one existing
 * .ico file and loading it.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.Shared.Controls;

namespace DrameTix.Shared.Controls
{
	public class IconCollectionEditor : CollectionEditor
	{
		public IconCollectionEditor(Type type) : base(type)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override object CreateInstance(Type itemType)
		{
			// Any other item type is rejected with an ArgumentException.
			if (itemType == typeof(Icon))
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Multiselect = false;
				openFileDialog.CheckFileExists = true;
				openFileDialog.Filter = "Icon Files (*.ico)|*.ico";
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					// The icon is read from the chosen path here, so a file that is not a valid
					// icon makes this constructor throw.
					Icon result = new Icon(openFileDialog.FileName);
					return result;
				}
				openFileDialog.Dispose();
			}
			throw new ArgumentException("Item type must be an Icon, not a " + itemType.ToString());
		}
	}
}
