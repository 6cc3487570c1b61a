/*
 * A property-grid editor that opens a modal folder browser and returns the chosen path. One dialog
 * is created on first use and reused after that, and the virtual InitializeDialog hook runs only
 * then. Cancelling returns the incoming value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DrameTix.CSI
{
	public class FolderNameEditor : UITypeEditor
	{
		private FolderBrowserDialog browserDialog;

		public FolderNameEditor()
		{
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// The dialog is created lazily, so keeping state between edits depends on this single
			// instance.
			bool flag = this.browserDialog == null;
			if (flag)
			{
				this.browserDialog = new FolderBrowserDialog();
				this.InitializeDialog(this.browserDialog);
			}
			bool flag2 = value is string;
			if (flag2)
			{
				this.browserDialog.SelectedPath = value.ToString();
			}
			// Any result other than OK, including Cancel, leaves the value as it was.
			bool flag3 = this.browserDialog.ShowDialog() != DialogResult.OK;
			object result;
			if (flag3)
			{
				result = value;
			}
			else
			{
				result = this.browserDialog.SelectedPath;
			}
			return result;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		protected virtual void InitializeDialog(FolderBrowserDialog browserDialog)
		{
			browserDialog.Description = "Select a folder";
		}
	}
}
