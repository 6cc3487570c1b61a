/*
 * Collection editor that raises the static ListChanged event when its edit dialog closes with OK.
 * A cancelled dialog raises nothing.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
namespace DrameTix.Providers.Design
{
	public class BarFactoryItemListEditor : CollectionEditor
	{
		private CollectionForm form;
		/// <summary>
		/// Static, so a single subscription hears OK closes from every editor instance.
		/// </summary>
		public static event EventHandler ListChanged;

		public BarFactoryItemListEditor(Type type) : base(type)
		{
		}

		protected override CollectionForm CreateCollectionForm()
		{
			// Keeps the latest form so the Closed handler can read its DialogResult.
			form = base.CreateCollectionForm();
			form.Closed += new EventHandler(BarFactoryItemListEditor_Closed);
			return form;
		}

		private void BarFactoryItemListEditor_Closed(object sender, EventArgs e)
		{
			if (form.DialogResult == DialogResult.OK)
				if (ListChanged != null)
					ListChanged(this, EventArgs.Empty);
		}
	}
}
