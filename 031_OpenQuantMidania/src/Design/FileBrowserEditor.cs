/*
 * Lets a property-grid user pick a log folder through a modal folder dialog. The choice is kept in
 * the static logFilesDir, not in the edited property, whose value is returned unchanged;
 * cancelling leaves logFilesDir as it was.
 */
namespace OpenQuant.Midania.Design
{
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using OpenQuant.Midania;

	public class FileBrowserEditor : UITypeEditor
	{
		/// <summary>
		/// Starts under the user's roaming application data folder and ends with a backslash, which
		/// EditValue keeps by appending one to each chosen path.
		/// </summary>
		public static string logFilesDir = string.Format("{0}\\DrameTix Ltd\\OpenQuant\\Framework\\logs\\", Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
				return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context != null && context.Instance != null && provider != null)
			{
				FolderBrowserDialog dlg = new FolderBrowserDialog();
				dlg.SelectedPath = logFilesDir;
				if (dlg.ShowDialog() == DialogResult.OK)
					logFilesDir = dlg.SelectedPath + "\\"; 

				return value;
			}

			return base.EditValue(context, provider, value);
		}
	}
}
