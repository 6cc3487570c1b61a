/*
 * A modal dialog collects an instrument symbol and a security type code, and exposes both trimmed
 * through Symbol and SecurityType. The code is always read from txtSecType. Choosing a listed type
 * copies that entry's code into the box and locks it, while the final "Other" entry unlocks the
 * box for typing. Each text change runs UpdateButtons, so OK is enabled only when both values are
 * non-empty. Callers can preselect a code with SetSecurityType, which falls back to "Other" plus
 * the given text when no listed entry matches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Support;

namespace DrameTix.Shared.Controls
{
	public class NewInstrumentForm : Form
	{
		private Label lblSymbol;
		private TextBox txtSymbol;
		private Button btnOK;
		private Button btnCancel;
		private Label lblSecType;
		private ComboBox cmbSecType;
		private Label lblSecTypeCode;
		/// <summary>
		/// Holds the code that SecurityType reports. The combo handler fills it for listed types,
		/// and it is editable only while the entry whose Value() is null is selected.
		/// </summary>
		private TextBox txtSecType;
		private Container components;

		/// <summary>
		/// Trimmed, so a symbol made only of spaces reads as empty and keeps OK disabled.
		/// </summary>
		public string Symbol
		{
			get
			{
				return this.txtSymbol.Text.Trim();
			}
		}

		/// <summary>
		/// Reads the code box rather than the combo, so a code typed under "Other" comes back the
		/// same way as a listed code.
		/// </summary>
		public string SecurityType
		{
			get
			{
				return this.txtSecType.Text.Trim();
			}
		}

		/// <summary>
		/// InitializeComponent must run first because Populate adds items to cmbSecType, which
		/// InitializeComponent creates.
		/// </summary>
		public NewInstrumentForm()
		{
			this.InitializeComponent();
			this.Populate();
		}

		/// <summary>
		/// Disposes the components container only on an explicit dispose, then lets the base form
		/// release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OK and Cancel carry DialogResult values and are set as AcceptButton and CancelButton, so
		/// they close the dialog with that result when it is shown modally. The combo is a
		/// DropDownList, so free text can only enter through txtSecType.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblSymbol = new Label();
			this.txtSymbol = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.lblSecType = new Label();
			this.cmbSecType = new ComboBox();
			this.lblSecTypeCode = new Label();
			this.txtSecType = new TextBox();
			this.SuspendLayout();
			this.lblSymbol.Location = new Point(16, 16);
			this.lblSymbol.Name = "lblSymbol";
			this.lblSymbol.Size = new Size(48, 20);
			this.lblSymbol.TabIndex = 0;
			this.lblSymbol.Text = "Symbol";
			this.lblSymbol.TextAlign = ContentAlignment.MiddleLeft;
			this.txtSymbol.Location = new Point(104, 16);
			this.txtSymbol.Name = "txtSymbol";
			this.txtSymbol.Size = new Size(104, 20);
			this.txtSymbol.TabIndex = 1;
			this.txtSymbol.TextChanged += new EventHandler(this.txtSymbol_TextChanged);
			this.btnOK.DialogResult = DialogResult.OK;
			this.btnOK.Location = new Point(128, 97);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(80, 24);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(214, 97);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(80, 24);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.lblSecType.Location = new Point(16, 40);
			this.lblSecType.Name = "lblSecType";
			this.lblSecType.Size = new Size(80, 20);
			this.lblSecType.TabIndex = 4;
			this.lblSecType.Text = "Security type";
			this.lblSecType.TextAlign = ContentAlignment.MiddleLeft;
			this.cmbSecType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbSecType.DropDownWidth = 250;
			this.cmbSecType.Location = new Point(104, 40);
			this.cmbSecType.MaxDropDownItems = 20;
			this.cmbSecType.Name = "cmbSecType";
			this.cmbSecType.Size = new Size(176, 21);
			this.cmbSecType.TabIndex = 5;
			this.cmbSecType.SelectedIndexChanged += new EventHandler(this.cmbSecType_SelectedIndexChanged);
			this.lblSecTypeCode.Location = new Point(16, 64);
			this.lblSecTypeCode.Name = "lblSecTypeCode";
			this.lblSecTypeCode.Size = new Size(80, 20);
			this.lblSecTypeCode.TabIndex = 6;
			this.lblSecTypeCode.Text = "Code";
			this.lblSecTypeCode.TextAlign = ContentAlignment.MiddleLeft;
			this.txtSecType.Enabled = false;
			this.txtSecType.Location = new Point(104, 64);
			this.txtSecType.Name = "txtSecType";
			this.txtSecType.Size = new Size(104, 20);
			this.txtSecType.TabIndex = 7;
			this.txtSecType.TextChanged += new EventHandler(this.txtSecType_TextChanged);
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(316, 133);
			this.Controls.Add(this.txtSecType);
			this.Controls.Add(this.txtSymbol);
			this.Controls.Add(this.lblSecTypeCode);
			this.Controls.Add(this.cmbSecType);
			this.Controls.Add(this.lblSecType);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblSymbol);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewInstrumentForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "New Instrument";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Selects the first entry whose Value() equals the given code. WAR, CFD and EQR each
		/// appear twice in the list, and the break keeps the earlier entry.
		/// </summary>
		public void SetSecurityType(string securityType)
		{
			// Null is compared as an empty string, so it can never match a non-empty listed code.
			if (securityType == null)
			{
				securityType = "";
			}
			foreach (var current in this.cmbSecType.Items)
			{
				var secType = current as NamedValue;
				if (secType != null && secType.Value() == securityType)
				{
					// Assigning SelectedItem fires cmbSecType_SelectedIndexChanged when the
					// selection changes, which copies the entry's code into txtSecType and locks
					// it.
					this.cmbSecType.SelectedItem = secType;
					break;
				}
			}
			// When nothing matched, the last item added by Populate is "Other". Selecting it runs
			// the handler, which empties and unlocks the code box. The text is written only
			// afterwards, because the handler would otherwise wipe it. Example: "XYZ" matches
			// nothing, so "Other" is selected and the box then shows XYZ.
			if (this.cmbSecType.SelectedItem == null)
			{
				this.cmbSecType.SelectedIndex = this.cmbSecType.Items.Count - 1;
				this.txtSecType.Text = securityType;
			}
			// Called directly because TextChanged fires only when the text actually changes, for
			// example when the box already held the same code.
			this.UpdateButtons();
		}

		/// <summary>
		/// Both text boxes share UpdateButtons, so typing in either box re-evaluates OK.
		/// </summary>
		private void txtSymbol_TextChanged(object sender, EventArgs e)
		{
			this.UpdateButtons();
		}

		/// <summary>
		/// Also fires when the combo handler writes a code, which is how a new selection reaches
		/// UpdateButtons.
		/// </summary>
		private void txtSecType_TextChanged(object sender, EventArgs e)
		{
			this.UpdateButtons();
		}

		private void cmbSecType_SelectedIndexChanged(object sender, EventArgs e)
		{
			var secType = this.cmbSecType.SelectedItem as NamedValue;
			// Blank spacer strings and heading strings in the list are not NamedValue. Picking one
			// clears and locks the code box, which leaves OK disabled.
			if (secType == null)
			{
				this.txtSecType.Text = "";
				this.txtSecType.Enabled = false;
				return;
			}
			// A null Value() marks the "Other" entry, so the box is cleared and unlocked for a
			// typed code.
			if (secType.Value() == null)
			{
				this.txtSecType.Text = "";
				this.txtSecType.Enabled = true;
				return;
			}
			// For a listed type the code is shown read-only, so the box cannot drift from the
			// selected entry.
			this.txtSecType.Text = secType.Value();
			this.txtSecType.Enabled = false;
		}

		private void UpdateButtons()
		{
			// Both properties are trimmed, so input made only of whitespace counts as empty. For
			// example, symbol "ABC" with code "OPT" enables OK, but symbol "  " with the same code
			// does not.
			this.btnOK.Enabled = (this.Symbol != "" && this.SecurityType != "");
		}

		/// <summary>
		/// Fills the combo in display order. Plain strings act as blank spacers and headings, and
		/// NamedValue items carry a display name and a code. Nothing is selected here, so the code
		/// box starts empty and locked.
		/// </summary>
		private void Populate()
		{
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add(new NamedValue("Option", "OPT"));
			this.cmbSecType.Items.Add(new NamedValue("Warrant", "WAR"));
			this.cmbSecType.Items.Add(new NamedValue("Binary option", "BIN"));
			this.cmbSecType.Items.Add(new NamedValue("Depository receipt", "ADR"));
			this.cmbSecType.Items.Add(new NamedValue("Brazilian depository receipt", "BDR"));
			this.cmbSecType.Items.Add("");
			// Heading strings like this one can be selected, but because they are not NamedValue
			// they clear and lock the code box.
			this.cmbSecType.Items.Add("Indices");
			this.cmbSecType.Items.Add(new NamedValue("Spot index", "SII"));
			this.cmbSecType.Items.Add(new NamedValue("Credit default swap", "CDS"));
			this.cmbSecType.Items.Add(new NamedValue("Total return swap", "TRS"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Funds");
			this.cmbSecType.Items.Add(new NamedValue("Future", "FUT"));
			this.cmbSecType.Items.Add(new NamedValue("Fx future", "FXF"));
			this.cmbSecType.Items.Add(new NamedValue("CFD", "CFD"));
			this.cmbSecType.Items.Add(new NamedValue("Physical settled future", "PSF"));
			this.cmbSecType.Items.Add(new NamedValue("Closed-end fund", "COFF"));
			this.cmbSecType.Items.Add(new NamedValue("Convertible bond", "CVT"));
			this.cmbSecType.Items.Add(new NamedValue("Dual currency product", "DCPR"));
			this.cmbSecType.Items.Add(new NamedValue("Equity Swap", "EQR"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 4");
			this.cmbSecType.Items.Add(new NamedValue("Swedish depository receipt", "SDR"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 5");
			this.cmbSecType.Items.Add(new NamedValue("Exchange traded fund", "ETF"));
			this.cmbSecType.Items.Add(new NamedValue("Forward contracts on energy", "FCE"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Fixed income");
			this.cmbSecType.Items.Add(new NamedValue("Forward", "FOR"));
			this.cmbSecType.Items.Add(new NamedValue("Future option", "FOP"));
			this.cmbSecType.Items.Add(new NamedValue("Future-style option", "FSO"));
			this.cmbSecType.Items.Add(new NamedValue("Forward option", "FNO"));
			this.cmbSecType.Items.Add(new NamedValue("Basket", "BAS"));
			this.cmbSecType.Items.Add(new NamedValue("Bill", "BIL"));
			this.cmbSecType.Items.Add(new NamedValue("Bond", "BND"));
			this.cmbSecType.Items.Add(new NamedValue("Bond Strip", "BDS"));
			this.cmbSecType.Items.Add(new NamedValue("Cabinet", "CAB"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 7");
			this.cmbSecType.Items.Add(new NamedValue("Certificate of deposit", "CDEP"));
			this.cmbSecType.Items.Add(new NamedValue("Corporate bond", "COPR"));
			this.cmbSecType.Items.Add(new NamedValue("Debit", "DBE"));
			this.cmbSecType.Items.Add(new NamedValue("Debt bill rights", "DBR"));
			this.cmbSecType.Items.Add(new NamedValue("Deposit sweep", "DPF"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 8");
			this.cmbSecType.Items.Add(new NamedValue("Dividend reinvestment plan for which no price has yet been established", "DRC"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 9");
			this.cmbSecType.Items.Add(new NamedValue("Equipment note receivable", "ENR"));
			this.cmbSecType.Items.Add(new NamedValue("Euni", "EUN"));
			this.cmbSecType.Items.Add(new NamedValue("Euro note", "EUO"));
			this.cmbSecType.Items.Add(new NamedValue("Firm bill", "FBL"));
			this.cmbSecType.Items.Add(new NamedValue("Foreign country bond", "FOU"));
			this.cmbSecType.Items.Add(new NamedValue("Floating rate note securitized by US treasury notes and bonds", "FRA"));
			this.cmbSecType.Items.Add(new NamedValue("Floating rate notes", "FRN"));
			this.cmbSecType.Items.Add(new NamedValue("FRN Subsid", "FRS"));
			this.cmbSecType.Items.Add(new NamedValue("General obligation of a municipality", "GEN"));
			this.cmbSecType.Items.Add(new NamedValue("Government sponsored agency", "GSA"));
			this.cmbSecType.Items.Add(new NamedValue("Government bond", "GOV"));
			this.cmbSecType.Items.Add(new NamedValue("Government derivative", "GVD"));
			this.cmbSecType.Items.Add(new NamedValue("Industrial development bond", "IDB"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 10");
			this.cmbSecType.Items.Add(new NamedValue("Instalment note", "INS"));
			this.cmbSecType.Items.Add(new NamedValue("Eurodollar letter of credit", "LOC"));
			this.cmbSecType.Items.Add(new NamedValue("Mortgage backed securities", "MBS"));
			this.cmbSecType.Items.Add(new NamedValue("Multilateral development bank", "MDB"));
			this.cmbSecType.Items.Add(new NamedValue("Miscellaneous instrument or corporate financing", "MIS"));
			this.cmbSecType.Items.Add(new NamedValue("Money market instrument", "MMY"));
			this.cmbSecType.Items.Add(new NamedValue("Multi-currency note", "MNY"));
			this.cmbSecType.Items.Add(new NamedValue("Medium term note", "MTN"));
			this.cmbSecType.Items.Add(new NamedValue("Municipal bond", "MUB"));
			this.cmbSecType.Items.Add(new NamedValue("Negotiable note", "NBT"));
			this.cmbSecType.Items.Add(new NamedValue("Preferred", "PRF"));
			this.cmbSecType.Items.Add(new NamedValue("Pass-through securities", "PS"));
			this.cmbSecType.Items.Add(new NamedValue("PAZFJKHERJ", "PZFJ"));
			this.cmbSecType.Items.Add(new NamedValue("Revenue anticipation note", "RAN"));
			this.cmbSecType.Items.Add(new NamedValue("Repackaged certificate of depository", "RCD"));
			this.cmbSecType.Items.Add(new NamedValue("Receivables purchase agreement", "RCP"));
			this.cmbSecType.Items.Add(new NamedValue("Municipal revenue", "REV"));
			this.cmbSecType.Items.Add(new NamedValue("Reverse repurchase", "RVRP"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 11");
			this.cmbSecType.Items.Add(new NamedValue("Revenue pre-funded", "RVP"));
			this.cmbSecType.Items.Add(new NamedValue("States, Municipalities, Regions and their respective agencies.", "SC"));
			this.cmbSecType.Items.Add(new NamedValue("State court teachers fund", "SCTF"));
			this.cmbSecType.Items.Add(new NamedValue("Special loan quick title", "SLQT"));
			this.cmbSecType.Items.Add(new NamedValue("Special loan with supplemental trust", "SLST"));
			this.cmbSecType.Items.Add(new NamedValue("Promissory note", "SN"));
			this.cmbSecType.Items.Add(new NamedValue("Structured notes with custom coupon payments", "SNC"));
			this.cmbSecType.Items.Add(new NamedValue("Senior", "SR"));
			this.cmbSecType.Items.Add(new NamedValue("Treasury bill", "TBL"));
			this.cmbSecType.Items.Add(new NamedValue("Time certificate", "TC"));
			this.cmbSecType.Items.Add(new NamedValue("Time deposit", "TD"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("CFD");
			this.cmbSecType.Items.Add(new NamedValue("Treasury Inflation Protected Security", "TIP"));
			this.cmbSecType.Items.Add(new NamedValue("Trust deposit", "TV"));
			this.cmbSecType.Items.Add(new NamedValue("General obligation of a municipality", "VAR"));
			this.cmbSecType.Items.Add(new NamedValue("Versus Daylight Note", "VDN"));
			this.cmbSecType.Items.Add(new NamedValue("Variable demand note", "VRD"));
			// This is the second WAR entry; SetSecurityType("WAR") still lands on the earlier one
			// near the top of the list.
			this.cmbSecType.Items.Add(new NamedValue("Warrant", "WAR"));
			this.cmbSecType.Items.Add(new NamedValue("When issues bond", "WHS"));
			this.cmbSecType.Items.Add(new NamedValue("Warrants, bonds, and debentures", "WNT"));
			// A duplicate CFD code; a lookup stops at the first CFD entry and never selects this
			// one.
			this.cmbSecType.Items.Add(new NamedValue("CFD", "CFD"));
			// Shares EQR with an earlier entry, so SetSecurityType("EQR") selects the earlier
			// "Equity Swap" item instead.
			this.cmbSecType.Items.Add(new NamedValue("Equity Swap (Market Maker Desk takes 'long' for client)", "EQR"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 1", "TYPE1"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 2", "TYPE2"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 3", "TYPE3"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 4", "TYPE4"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 5", "TYPE5"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 6", "TYPE6"));
			this.cmbSecType.Items.Add("");
			this.cmbSecType.Items.Add("Group 13");
			this.cmbSecType.Items.Add(new NamedValue("Security type 7", "TYPE7"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 8", "TYPE8"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 9", "TYPE9"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 10", "TYPE10"));
			this.cmbSecType.Items.Add(new NamedValue("Security type 11", "TYPE11"));
			this.cmbSecType.Items.Add("");
			// Must remain the last item, because SetSecurityType selects Items.Count - 1 for
			// unmatched codes. Its null code is what makes the handler unlock txtSecType.
			this.cmbSecType.Items.Add(new NamedValue("Other", null));
		}
	}
}
