/*
 * Hosts the template page and then the import page, which share one ImportSettings holding the
 * given files; only the current page is visible. Back, Next and Close are enabled from the current
 * page's CanBack, CanNext and CanClose. These are read again whenever a page raises
 * ButtonEnabledChanged. Back first calls the page's BeforeBack. Closing calls BeforeClose, or is
 * refused while the page can't close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// The CSV import wizard: the template page, then the import page, over the files it is given.
	/// Back, Next and Close follow what the shown page allows.
	/// </summary>
	public class ImportWizard : Form
	{
		private ImportSettings settings;
		private WizardPage[] pages;
		/// <summary>
		/// Index of the shown page; it starts at 0, so the first ShowPage hides page 0, which is
		/// already hidden.
		/// </summary>
		private int index;

		private Label titleLabel;
		private Panel pagePanel;
		private Panel buttonPanel;
		private Button backButton;
		private Button nextButton;
		private Button closeButton;

		public ImportWizard(FileInfo[] files)
		{
			this.InitializeComponent();
			this.settings = new ImportSettings();
			this.settings.Files = files;
			// Next walks this array in order, so the template page must come before the import
			// page.
			this.pages = new WizardPage[] { new TemplatePage(), new ImportPage() };
			foreach (WizardPage page in this.pages)
			{
				page.Settings = this.settings;
				page.Dock = DockStyle.Fill;
				page.Visible = false;
				page.ButtonEnabledChanged += new EventHandler(this.page_ButtonEnabledChanged);
				this.pagePanel.Controls.Add(page);
			}
			this.ShowPage(0);
		}

		private void InitializeComponent()
		{
			this.titleLabel = new Label();
			this.pagePanel = new Panel();
			this.buttonPanel = new Panel();
			this.backButton = new Button();
			this.nextButton = new Button();
			this.closeButton = new Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.titleLabel.Dock = DockStyle.Top;
			this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(696, 28);
			this.titleLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.pagePanel.Dock = DockStyle.Fill;
			this.pagePanel.Name = "pagePanel";
			this.backButton.Location = new Point(448, 8);
			this.backButton.Name = "backButton";
			this.backButton.Size = new Size(72, 24);
			this.backButton.Text = "< Back";
			this.backButton.Click += new EventHandler(this.backButton_Click);
			this.nextButton.Location = new Point(528, 8);
			this.nextButton.Name = "nextButton";
			this.nextButton.Size = new Size(72, 24);
			this.nextButton.Text = "Next >";
			this.nextButton.Click += new EventHandler(this.nextButton_Click);
			this.closeButton.Location = new Point(616, 8);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new Size(72, 24);
			this.closeButton.Text = "Close";
			this.closeButton.Click += new EventHandler(this.closeButton_Click);
			this.buttonPanel.Controls.Add(this.backButton);
			this.buttonPanel.Controls.Add(this.nextButton);
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new Size(696, 40);
			this.ClientSize = new Size(696, 520);
			this.Controls.Add(this.pagePanel);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.titleLabel);
			this.MinimizeBox = false;
			this.Name = "ImportWizard";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CSV Import";
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The page's BeforeLoad runs once it is the current page, since it may already ask the
		/// wizard to read the buttons again.
		/// </summary>
		private void ShowPage(int index)
		{
			// Hides the page being left before the new index is stored.
			this.pages[this.index].Visible = false;
			this.index = index;
			WizardPage page = this.pages[index];
			this.titleLabel.Text = page.Title;
			page.BeforeLoad();
			page.Visible = true;
			this.UpdateButtons();
		}

		private void UpdateButtons()
		{
			WizardPage page = this.pages[this.index];
			this.backButton.Enabled = this.index > 0 && page.CanBack;
			// With two pages, Next is enabled only at index 0 (0 < 1), and only while that page's
			// CanNext allows it.
			this.nextButton.Enabled = this.index < this.pages.Length - 1 && page.CanNext;
			this.closeButton.Enabled = page.CanClose;
		}

		private void page_ButtonEnabledChanged(object sender, EventArgs e)
		{
			this.UpdateButtons();
		}

		private void backButton_Click(object sender, EventArgs e)
		{
			// Runs while the leaving page is still current, before ShowPage moves the index back.
			this.pages[this.index].BeforeBack();
			this.ShowPage(this.index - 1);
		}

		private void nextButton_Click(object sender, EventArgs e)
		{
			this.ShowPage(this.index + 1);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// A page that can't be closed now (an import runs) keeps the wizard open.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			WizardPage page = this.pages[this.index];
			if (page.CanClose)
				page.BeforeClose();
			else
				e.Cancel = true;
			// The base call raises Closing with Cancel already set, so its handlers see a refused
			// close.
			base.OnClosing(e);
		}
	}
}
