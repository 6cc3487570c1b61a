using System;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// One page of the import wizard. The wizard hands every page the same settings, calls
	/// BeforeLoad when it shows the page, and BeforeBack or BeforeClose when the page is left that
	/// way; it enables Back, Next and Close as the page's properties say, and reads them again when
	/// the page raises ButtonEnabledChanged.
	/// </summary>
	public class WizardPage : UserControl
	{
		protected ImportSettings settings;

		public event EventHandler ButtonEnabledChanged;

		public ImportSettings Settings
		{
			get { return this.settings; }
			set { this.settings = value; }
		}

		public virtual bool CanBack
		{
			get { return true; }
		}

		public virtual bool CanNext
		{
			get { return true; }
		}

		public virtual bool CanClose
		{
			get { return true; }
		}

		public virtual string Title
		{
			get { return ""; }
		}

		public virtual void BeforeLoad()
		{
		}

		public virtual void BeforeBack()
		{
		}

		public virtual void BeforeClose()
		{
		}

		protected void EmitButtonEnabledChanged()
		{
			if (this.ButtonEnabledChanged != null)
				this.ButtonEnabledChanged(this, EventArgs.Empty);
		}
	}
}
