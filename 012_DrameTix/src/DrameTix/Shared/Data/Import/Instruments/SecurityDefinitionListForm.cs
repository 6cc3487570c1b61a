/*
 * Lets the user ask an instrument provider for a list of FIX security definitions, browse the
 * replies in a checkable list and import the checked ones as instruments. SetProvider subscribes
 * to the provider's SecurityDefinition event, and btnRequest_Click sends a request built from the
 * optional filters. Replies come back through provider_SecurityDefinition, which marshals onto the
 * UI thread and hands them to AddSecurityDefinition to fill the list and progress bar.
 * btnImport_Click turns each checked definition into a saved Instrument, using GetInstrumentSymbol
 * for the name. Controls stay disabled from the moment a request is sent until the expected number
 * of replies has arrived.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using ImportText;
using ListViewSorting;
using SecurityDefinitionViews;

namespace DrameTix.Shared.Data.Import.Instruments
{
	public class SecurityDefinitionListForm : Form
	{
		/// <summary>
		/// Source of definitions and target of requests. It is null until SetProvider runs, and
		/// OnClosing and most handlers dereference it, so SetProvider must be called before the
		/// form is used or closed.
		/// </summary>
		private IInstrumentProvider provider;

		/// <summary>
		/// Number of real definitions (not progress messages) received since the last request. It
		/// is compared with TotNoRelatedSym to tell when the reply set is complete.
		/// </summary>
		private int receivedCount;

		/// <summary>
		/// Index of the column last sorted by. Its starting value of -1 matches no column, so the
		/// first header click always counts as a new column.
		/// </summary>
		private int sortColumn;

		/// <summary>
		/// Direction used for the next sort. It flips only when the same column is clicked twice in
		/// a row.
		/// </summary>
		private SortOrder sortOrder;

		private ListView listView;

		private ColumnHeader symbolColumnHeader;

		private ColumnHeader securityTypeColumnHeader;

		private ColumnHeader columnHeader3;

		private ColumnHeader exchangeColumnHeader;

		private ColumnHeader columnHeader5;

		private Button btnCancel;

		private Button btnCheckAll;

		private Button btnUncheckAll;

		private Button btnImport;

		private ComboBox cbxSecurityType;

		private TextBox tbxExchange;

		private TextBox tbxSymbol;

		private Button btnRequest;

		private GroupBox gbxFilter;

		private ProgressBar progressBar;

		private CheckBox chbSecurityType;

		private CheckBox chbExchange;

		private CheckBox chbSymbol;

		private ContextMenuStrip contextMenuStrip;

		private ToolStripMenuItem ctxDetails;

		/// <summary>
		/// Container that owns the context menu strip, so it is released in Dispose.
		/// </summary>
		private IContainer components;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SecurityDefinitionListForm()
		{
			// With no sorted column yet, the first header click sorts ascending.
			sortColumn = -1;
			sortOrder = SortOrder.Ascending;
			InitializeComponent();
			provider = null;
			cbxSecurityType.BeginUpdate();
			cbxSecurityType.Items.Clear();
			// Each string constant of FIXSecurityType is wrapped so the combo box can show it.
			// btnRequest_Click later unwraps it with GetText.
			foreach (string securityType in GetSecurityTypes())
			{
				cbxSecurityType.Items.Add(new TextWrapper(securityType));
			}
			// Selecting index 0 needs GetSecurityTypes to return at least one entry. The combo box
			// is Sorted, so this is the alphabetically first type.
			cbxSecurityType.SelectedIndex = 0;
			cbxSecurityType.EndUpdate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds and lays out the controls and wires the event handlers. The three filter inputs
		/// start disabled and are enabled only by their matching check boxes, so an unchecked
		/// filter is never sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new Container();
			listView = new ListView();
			symbolColumnHeader = new ColumnHeader();
			securityTypeColumnHeader = new ColumnHeader();
			columnHeader3 = new ColumnHeader();
			exchangeColumnHeader = new ColumnHeader();
			columnHeader5 = new ColumnHeader();
			btnCancel = new Button();
			btnCheckAll = new Button();
			btnUncheckAll = new Button();
			btnImport = new Button();
			gbxFilter = new GroupBox();
			chbSymbol = new CheckBox();
			chbExchange = new CheckBox();
			chbSecurityType = new CheckBox();
			btnRequest = new Button();
			tbxSymbol = new TextBox();
			tbxExchange = new TextBox();
			cbxSecurityType = new ComboBox();
			progressBar = new ProgressBar();
			contextMenuStrip = new ContextMenuStrip(components);
			ctxDetails = new ToolStripMenuItem();
			gbxFilter.SuspendLayout();
			contextMenuStrip.SuspendLayout();
			SuspendLayout();
			listView.CheckBoxes = true;
			listView.Columns.AddRange(new ColumnHeader[]
			{
				symbolColumnHeader,
				securityTypeColumnHeader,
				columnHeader3,
				exchangeColumnHeader,
				columnHeader5
			});
			listView.ContextMenuStrip = contextMenuStrip;
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.HideSelection = false;
			listView.Location = new Point(8, 96);
			listView.Name = StringTable.StringLookup.GetString(20394);
			listView.Size = new Size(520, 272);
			listView.TabIndex = 0;
			listView.UseCompatibleStateImageBehavior = false;
			listView.View = View.Details;
			listView.ColumnClick += new ColumnClickEventHandler(listView_ColumnClick);
			symbolColumnHeader.Text = StringTable.StringLookup.GetString(4224);
			symbolColumnHeader.Width = 95;
			securityTypeColumnHeader.Text = StringTable.StringLookup.GetString(4262);
			securityTypeColumnHeader.Width = 79;
			columnHeader3.Text = StringTable.StringLookup.GetString(20426);
			columnHeader3.Width = 165;
			exchangeColumnHeader.Text = StringTable.StringLookup.GetString(20452);
			exchangeColumnHeader.Width = 85;
			columnHeader5.Text = StringTable.StringLookup.GetString(20472);
			columnHeader5.Width = 62;
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(544, 363);
			btnCancel.Name = StringTable.StringLookup.GetString(74);
			btnCancel.Size = new Size(80, 24);
			btnCancel.TabIndex = 1;
			btnCancel.Text = StringTable.StringLookup.GetString(94);
			btnCheckAll.Location = new Point(544, 96);
			btnCheckAll.Name = StringTable.StringLookup.GetString(20492);
			btnCheckAll.Size = new Size(80, 24);
			btnCheckAll.TabIndex = 2;
			btnCheckAll.Text = StringTable.StringLookup.GetString(20518);
			btnCheckAll.Click += new EventHandler(btnCheckAll_Click);
			btnUncheckAll.Location = new Point(544, 128);
			btnUncheckAll.Name = StringTable.StringLookup.GetString(20540);
			btnUncheckAll.Size = new Size(80, 24);
			btnUncheckAll.TabIndex = 3;
			btnUncheckAll.Text = StringTable.StringLookup.GetString(20570);
			btnUncheckAll.Click += new EventHandler(btnUncheckAll_Click);
			btnImport.Location = new Point(544, 184);
			btnImport.Name = StringTable.StringLookup.GetString(20596);
			btnImport.Size = new Size(80, 24);
			btnImport.TabIndex = 4;
			btnImport.Text = StringTable.StringLookup.GetString(20618);
			btnImport.Click += new EventHandler(btnImport_Click);
			gbxFilter.Controls.Add(chbSymbol);
			gbxFilter.Controls.Add(chbExchange);
			gbxFilter.Controls.Add(chbSecurityType);
			gbxFilter.Controls.Add(btnRequest);
			gbxFilter.Controls.Add(tbxSymbol);
			gbxFilter.Controls.Add(tbxExchange);
			gbxFilter.Controls.Add(cbxSecurityType);
			gbxFilter.Location = new Point(8, 8);
			gbxFilter.Name = StringTable.StringLookup.GetString(20634);
			gbxFilter.Size = new Size(520, 72);
			gbxFilter.TabIndex = 5;
			gbxFilter.TabStop = false;
			gbxFilter.Text = StringTable.StringLookup.GetString(20658);
			chbSymbol.Location = new Point(272, 24);
			chbSymbol.Name = StringTable.StringLookup.GetString(20674);
			chbSymbol.Size = new Size(104, 16);
			chbSymbol.TabIndex = 9;
			chbSymbol.Text = StringTable.StringLookup.GetString(4224);
			chbSymbol.CheckedChanged += new EventHandler(chbSymbol_CheckedChanged);
			chbExchange.Location = new Point(144, 24);
			chbExchange.Name = StringTable.StringLookup.GetString(20696);
			chbExchange.Size = new Size(104, 16);
			chbExchange.TabIndex = 8;
			chbExchange.Text = StringTable.StringLookup.GetString(20452);
			chbExchange.CheckedChanged += new EventHandler(chbExchange_CheckedChanged);
			chbSecurityType.Location = new Point(16, 24);
			chbSecurityType.Name = StringTable.StringLookup.GetString(20722);
			chbSecurityType.Size = new Size(104, 16);
			chbSecurityType.TabIndex = 7;
			chbSecurityType.Text = StringTable.StringLookup.GetString(4262);
			chbSecurityType.CheckedChanged += new EventHandler(chbSecurityType_CheckedChanged);
			btnRequest.Location = new Point(414, 37);
			btnRequest.Name = StringTable.StringLookup.GetString(20756);
			btnRequest.Size = new Size(80, 24);
			btnRequest.TabIndex = 6;
			btnRequest.Text = StringTable.StringLookup.GetString(20780);
			btnRequest.Click += new EventHandler(btnRequest_Click);
			tbxSymbol.Enabled = false;
			tbxSymbol.Location = new Point(272, 40);
			tbxSymbol.Name = StringTable.StringLookup.GetString(4240);
			tbxSymbol.Size = new Size(112, 20);
			tbxSymbol.TabIndex = 5;
			tbxExchange.Enabled = false;
			tbxExchange.Location = new Point(144, 40);
			tbxExchange.Name = StringTable.StringLookup.GetString(20798);
			tbxExchange.Size = new Size(112, 20);
			tbxExchange.TabIndex = 3;
			cbxSecurityType.DropDownStyle = ComboBoxStyle.DropDownList;
			cbxSecurityType.Enabled = false;
			cbxSecurityType.Location = new Point(16, 40);
			cbxSecurityType.Name = StringTable.StringLookup.GetString(17240);
			cbxSecurityType.Size = new Size(112, 21);
			cbxSecurityType.Sorted = true;
			cbxSecurityType.TabIndex = 1;
			progressBar.Location = new Point(8, 374);
			progressBar.Name = StringTable.StringLookup.GetString(11530);
			progressBar.Size = new Size(520, 13);
			progressBar.Step = 1;
			progressBar.TabIndex = 6;
			contextMenuStrip.Items.AddRange(new ToolStripItem[]
			{
				ctxDetails
			});
			contextMenuStrip.Name = StringTable.StringLookup.GetString(20824);
			contextMenuStrip.Size = new Size(153, 48);
			contextMenuStrip.Opening += new CancelEventHandler(contextMenuStrip_Opening);
			ctxDetails.Name = StringTable.StringLookup.GetString(20856);
			ctxDetails.Size = new Size(152, 22);
			ctxDetails.Text = StringTable.StringLookup.GetString(20912);
			ctxDetails.Click += new EventHandler(ctxDetails_Click);
			AutoScaleBaseSize = new Size(5, 13);
			CancelButton = btnCancel;
			ClientSize = new Size(634, 398);
			Controls.Add(progressBar);
			Controls.Add(gbxFilter);
			Controls.Add(btnImport);
			Controls.Add(btnUncheckAll);
			Controls.Add(btnCheckAll);
			Controls.Add(btnCancel);
			Controls.Add(listView);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = StringTable.StringLookup.GetString(20946);
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = StringTable.StringLookup.GetString(21002);
			gbxFilter.ResumeLayout(false);
			gbxFilter.PerformLayout();
			contextMenuStrip.ResumeLayout(false);
			ResumeLayout(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosing(CancelEventArgs e)
		{
			// Unsubscribes from the provider so the provider no longer calls back into a closed
			// form. This needs a provider set through SetProvider.
			provider.SecurityDefinition -= new SecurityDefinitionEventHandler(provider_SecurityDefinition);
			base.OnClosing(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetProvider(IInstrumentProvider provider)
		{
			this.provider = provider;
			// Subscribing here means replies to any request, including ones not sent from this
			// form, reach AddSecurityDefinition while the form is open.
			provider.SecurityDefinition += new SecurityDefinitionEventHandler(provider_SecurityDefinition);
			// Appends a table separator and the provider's name to the window caption.
			Text = Text + StringTable.StringLookup.GetString(14680) + ((IProvider)provider).Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chbSecurityType_CheckedChanged(object sender, EventArgs e)
		{
			cbxSecurityType.Enabled = chbSecurityType.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chbExchange_CheckedChanged(object sender, EventArgs e)
		{
			tbxExchange.Enabled = chbExchange.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void chbSymbol_CheckedChanged(object sender, EventArgs e)
		{
			tbxSymbol.Enabled = chbSymbol.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current column toggles the direction. Clicking a different column keeps
			// the current direction and only switches the column.
			if (e.Column == sortColumn)
			{
				switch (sortOrder)
				{
				case SortOrder.Ascending:
					sortOrder = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					sortOrder = SortOrder.Ascending;
					break;
				}
			}
			else
			{
				sortColumn = e.Column;
			}
			// The comparer is set just for this Sort call and cleared afterwards, so items added
			// later by AddSecurityDefinition are appended unsorted rather than re-sorted on every
			// insert.
			listView.ListViewItemSorter = (IComparer)new ListItemComparer(e.Column, sortOrder);
			Cursor = Cursors.WaitCursor;
			listView.Sort();
			Cursor = Cursors.Default;
			listView.ListViewItemSorter = null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void provider_SecurityDefinition(object sender, SecurityDefinitionEventArgs e)
		{
			// Provider events may be raised off the UI thread. The handler re-invokes itself
			// synchronously on the UI thread before touching any controls.
			if (InvokeRequired)
			{
				Invoke(new SecurityDefinitionEventHandler(provider_SecurityDefinition), new object[] { sender, e });
				return;
			}
			AddSecurityDefinition(e.SecurityDefinition);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddSecurityDefinition(FIXSecurityDefinition definition)
		{
			// A response type of 100 is treated as a progress notice. It sets the bar from
			// TotNoRelatedSym and the message's BodyLength, adds no row and does not change
			// receivedCount.
			if (definition.SecurityResponseType == 100)
			{
				progressBar.Minimum = 0;
				progressBar.Maximum = definition.TotNoRelatedSym;
				progressBar.Value = ((FIXMessage)definition).BodyLength;
				Application.DoEvents();
				return;
			}
			// Each real definition advances the count. For example, with TotNoRelatedSym 3, the
			// third arrival sets the bar to 3 of 3 and re-enables the controls.
			receivedCount++;
			progressBar.Maximum = definition.TotNoRelatedSym;
			progressBar.Value = receivedCount;
			if (receivedCount == definition.TotNoRelatedSym)
			{
				EnableControls(true);
			}
			// The row is added after the completion check, so the last item appears just after the
			// controls are re-enabled.
			listView.Items.Add(new SecurityDefinitionViewItem(GetInstrumentSymbol(definition), definition));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnCheckAll_Click(object sender, EventArgs e)
		{
			CheckAll(true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnUncheckAll_Click(object sender, EventArgs e)
		{
			CheckAll(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CheckAll(bool flag)
		{
			// Wrapping the loop in BeginUpdate and EndUpdate avoids a repaint for every item in a
			// long list.
			Cursor = Cursors.WaitCursor;
			listView.BeginUpdate();
			foreach (ListViewItem item in listView.Items)
			{
				item.Checked = flag;
			}
			listView.EndUpdate();
			Cursor = Cursors.Default;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnImport_Click(object sender, EventArgs e)
		{
			// Disabling the controls while importing stops the check marks and filters from
			// changing during the loop. Application.DoEvents inside the loop still pumps messages.
			EnableControls(false);
			Cursor = Cursors.WaitCursor;
			progressBar.Minimum = 0;
			progressBar.Value = 0;
			// The bar counts checked items, and each one advances it by one whether it is imported
			// or skipped.
			progressBar.Maximum = listView.CheckedItems.Count;
			// num counts newly saved instruments and num2 counts those skipped because the symbol
			// already exists. Both are reported in the final message box.
			int num = 0;
			int num2 = 0;
			foreach (SecurityDefinitionViewItem item in listView.CheckedItems)
			{
				string symbol = GetInstrumentSymbol(item.SecurityDefinition);
				// Existence is checked by the derived symbol, not the raw FIX Symbol, so two
				// definitions differing only in maturity or strike can both be imported.
				if (!InstrumentManager.Instruments.Contains(symbol))
				{
					Instrument instrument = new Instrument(symbol, item.SecurityDefinition.SecurityType);
					foreach (FIXField field in ((FIXGroup)item.SecurityDefinition).Fields)
					{
						// Every field is copied except tags 55 and 167 (Symbol and SecurityType in
						// FIX). Those are already supplied to the constructor from the derived
						// symbol and the definition's type.
						if (field.Tag != 55 && field.Tag != 167)
						{
							((FIXGroup)instrument).AddField(field);
						}
					}
					// The maturity date is filled in only when field 541 is absent.
					if (!((FIXGroup)instrument).ContainsField(541))
					{
						DateTime maturityDate = DateTime.MinValue;
						// The day comes from MaturityDay when field 205 is present; otherwise a
						// table string stands in. A one-character day gets a table prefix, then
						// the day is appended to MaturityMonthYear and parsed with an exact format
						// under the invariant culture. If parsing fails, MaturityDate is left
						// unset.
						string text = ((FIXGroup)instrument).ContainsField(205) ? ((FIXInstrument)instrument).MaturityDay : StringTable.StringLookup.GetString(21054);
						if (text.Length == 1)
						{
							text = StringTable.StringLookup.GetString(14842) + text;
						}
						if (DateTime.TryParseExact(((FIXInstrument)instrument).MaturityMonthYear + text, StringTable.StringLookup.GetString(15854), CultureInfo.InvariantCulture, DateTimeStyles.None, out maturityDate))
						{
							((FIXInstrument)instrument).MaturityDate = maturityDate;
						}
					}
					// For these three provider ids, three alternate ids are added under
					// table-named sources. Each carries the Symbol and SecurityID formatted
					// together, and field 48 is then removed from the instrument.
					if (((IProvider)provider).Id == 10 || ((IProvider)provider).Id == 11 || ((IProvider)provider).Id == 42)
					{
						string text2 = string.Format(StringTable.StringLookup.GetString(21062), item.SecurityDefinition.Symbol, item.SecurityDefinition.SecurityID);
						instrument.AddAltID(StringTable.StringLookup.GetString(21088), text2, item.SecurityDefinition.SecurityExchange, string.Empty);
						instrument.AddAltID(StringTable.StringLookup.GetString(21104), text2, item.SecurityDefinition.SecurityExchange, string.Empty);
						instrument.AddAltID(StringTable.StringLookup.GetString(21120), text2, item.SecurityDefinition.SecurityExchange, string.Empty);
						((FIXGroup)instrument).RemoveField(48);
					}
					// Providers 21, 22 and 31 each store the SecurityID as an alternate id under
					// the provider's own name and then drop field 48 from the instrument.
					if (((IProvider)provider).Id == 21)
					{
						instrument.AddAltID(((IProvider)provider).Name, item.SecurityDefinition.SecurityID, item.SecurityDefinition.SecurityExchange, string.Empty);
						((FIXGroup)instrument).RemoveField(48);
					}
					if (((IProvider)provider).Id == 22)
					{
						instrument.AddAltID(((IProvider)provider).Name, item.SecurityDefinition.SecurityID, item.SecurityDefinition.SecurityExchange, string.Empty);
						((FIXGroup)instrument).RemoveField(48);
					}
					if (((IProvider)provider).Id == 31)
					{
						instrument.AddAltID(((IProvider)provider).Name, item.SecurityDefinition.SecurityID, item.SecurityDefinition.SecurityExchange, string.Empty);
						((FIXGroup)instrument).RemoveField(48);
					}
					// Only newly built instruments are saved, so existing ones are never
					// overwritten.
					instrument.Save();
					num++;
				}
				else
				{
					num2++;
				}
				progressBar.Value += 1;
				Application.DoEvents();
			}
			EnableControls(true);
			Cursor = Cursors.Default;
			string text3 = string.Format(StringTable.StringLookup.GetString(21136) + Environment.NewLine + StringTable.StringLookup.GetString(21198), num, num2);
			MessageBox.Show(text3, StringTable.StringLookup.GetString(21238), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void btnRequest_Click(object sender, EventArgs e)
		{
			// When the provider is not connected, the user is asked whether to go on. Answering No
			// leaves the list and counters untouched.
			if (!((IProvider)provider).IsConnected && MessageBox.Show(this, StringTable.StringLookup.GetString(21252), StringTable.StringLookup.GetString(21378), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
			{
				return;
			}
			// Clearing the count and list before sending keeps replies to this request from mixing
			// with earlier ones.
			receivedCount = 0;
			listView.Items.Clear();
			// Controls stay disabled until AddSecurityDefinition sees receivedCount reach
			// TotNoRelatedSym.
			EnableControls(false);
			Application.DoEvents();
			FIXSecurityDefinitionRequest request = new FIXSecurityDefinitionRequest();
			// The request id is built by formatting the current time with a table format string.
			request.SecurityReqID = string.Format(StringTable.StringLookup.GetString(21408), DateTime.Now);
			// Request type 3 is sent. Each filter below is set only when its check box is ticked,
			// and text filters are trimmed first.
			request.SecurityRequestType = 3;
			if (chbSecurityType.Checked)
			{
				request.SecurityType = (cbxSecurityType.SelectedItem as TextWrapper).GetText();
			}
			if (chbExchange.Checked)
			{
				request.SecurityExchange = tbxExchange.Text.Trim();
			}
			if (chbSymbol.Checked)
			{
				request.Symbol = tbxSymbol.Text.Trim();
			}
			provider.SendSecurityDefinitionRequest(request);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
		{
			// Details is offered only when exactly one row is selected, which makes
			// SelectedItems[0] in ctxDetails_Click valid.
			if (listView.SelectedItems.Count == 1)
			{
				ctxDetails.Enabled = true;
				return;
			}
			ctxDetails.Enabled = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ctxDetails_Click(object sender, EventArgs e)
		{
			SecurityDefinitionViewItem item = (SecurityDefinitionViewItem)listView.SelectedItems[0];
			// The details form is shown modally and disposed once it closes.
			SecurityDefinitionForm form = new SecurityDefinitionForm();
			form.ShowDefinition(item.SecurityDefinition);
			form.ShowDialog(this);
			form.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void EnableControls(bool flag)
		{
			// The Cancel button is deliberately left out, so the dialog can still be closed while
			// a request or import is in progress.
			gbxFilter.Enabled = flag;
			listView.Enabled = flag;
			btnCheckAll.Enabled = flag;
			btnUncheckAll.Enabled = flag;
			btnImport.Enabled = flag;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetInstrumentSymbol(FIXSecurityDefinition definition)
		{
			// Builds the display and import symbol per provider id. Two table-named security types
			// may get maturity, strike and put/call parts appended, and a third type gets its
			// underlying legs appended. Unknown providers get the plain Symbol.
			if (((IProvider)provider).Id == 10)
			{
				string text = definition.Symbol;
				if (definition.SecurityType == StringTable.StringLookup.GetString(4832) || definition.SecurityType == StringTable.StringLookup.GetString(4858))
				{
					if (((FIXGroup)definition).ContainsField(200))
					{
						// MaturityMonthYear is read as year then month, so "202403" gives 1 March
						// 2024, which is formatted with a table format string. A value shorter
						// than six characters would fail in Substring.
						string month = definition.MaturityMonthYear.Substring(4, 2);
						string year = definition.MaturityMonthYear.Substring(0, 4);
						DateTime date = new DateTime(int.Parse(year, CultureInfo.InvariantCulture), int.Parse(month, CultureInfo.InvariantCulture), 1);
						text = text + StringTable.StringLookup.GetString(3200) + date.ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
					}
					if (definition.SecurityType == StringTable.StringLookup.GetString(4858))
					{
						if (((FIXGroup)definition).ContainsField(202))
						{
							text = string.Concat(text, StringTable.StringLookup.GetString(3200), definition.StrikePrice);
						}
						if (((FIXGroup)definition).ContainsField(201))
						{
							// For this provider any PutOrCall value other than 0 takes the second
							// suffix. The other providers append a suffix only for 0 or 1.
							if (definition.PutOrCall == 0)
							{
								text += StringTable.StringLookup.GetString(21462);
							}
							else
							{
								text += StringTable.StringLookup.GetString(21470);
							}
						}
					}
				}
				if (definition.SecurityType == StringTable.StringLookup.GetString(9524))
				{
					// Each underlying leg is appended with a separator, and legs that produce an
					// empty string are skipped. Only providers 10 and 11 do this.
					for (int i = 0; i < definition.NoUnderlyings; i++)
					{
						string text3 = GetUnderlyingSymbol(definition.GetUnderlyingsGroup(i));
						if (!string.IsNullOrEmpty(text3))
						{
							text = text + StringTable.StringLookup.GetString(3200) + text3;
						}
					}
				}
				return text;
			}
			if (((IProvider)provider).Id == 11)
			{
				string text4 = definition.Symbol;
				if (definition.SecurityType == StringTable.StringLookup.GetString(4832) || definition.SecurityType == StringTable.StringLookup.GetString(4858))
				{
					// Unlike provider 10, this branch uses the full MaturityDate from field 541
					// instead of MaturityMonthYear.
					if (((FIXGroup)definition).ContainsField(541))
					{
						text4 = text4 + StringTable.StringLookup.GetString(3200) + definition.MaturityDate.ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
					}
					if (definition.SecurityType == StringTable.StringLookup.GetString(4858))
					{
						if (((FIXGroup)definition).ContainsField(202))
						{
							text4 = string.Concat(text4, StringTable.StringLookup.GetString(3200), definition.StrikePrice);
						}
						if (((FIXGroup)definition).ContainsField(201))
						{
							switch (definition.PutOrCall)
							{
							case 0:
								text4 += StringTable.StringLookup.GetString(21462);
								break;
							case 1:
								text4 += StringTable.StringLookup.GetString(21470);
								break;
							}
						}
					}
				}
				if (definition.SecurityType == StringTable.StringLookup.GetString(9524))
				{
					for (int j = 0; j < definition.NoUnderlyings; j++)
					{
						string text5 = GetUnderlyingSymbol(definition.GetUnderlyingsGroup(j));
						if (!string.IsNullOrEmpty(text5))
						{
							text4 = text4 + StringTable.StringLookup.GetString(3200) + text5;
						}
					}
				}
				return text4;
			}
			// Providers 22 and 21 build the same maturity, strike and put/call parts as provider
			// 11 but never append underlying legs.
			if (((IProvider)provider).Id == 22)
			{
				string text6 = definition.Symbol;
				if (definition.SecurityType == StringTable.StringLookup.GetString(4832) || definition.SecurityType == StringTable.StringLookup.GetString(4858))
				{
					if (((FIXGroup)definition).ContainsField(541))
					{
						text6 = text6 + StringTable.StringLookup.GetString(3200) + definition.MaturityDate.ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
					}
					if (definition.SecurityType == StringTable.StringLookup.GetString(4858))
					{
						if (((FIXGroup)definition).ContainsField(202))
						{
							text6 = string.Concat(text6, StringTable.StringLookup.GetString(3200), definition.StrikePrice);
						}
						if (((FIXGroup)definition).ContainsField(201))
						{
							switch (definition.PutOrCall)
							{
							case 0:
								text6 += StringTable.StringLookup.GetString(21462);
								break;
							case 1:
								text6 += StringTable.StringLookup.GetString(21470);
								break;
							}
						}
					}
				}
				return text6;
			}
			if (((IProvider)provider).Id == 21)
			{
				string text7 = definition.Symbol;
				if (definition.SecurityType == StringTable.StringLookup.GetString(4832) || definition.SecurityType == StringTable.StringLookup.GetString(4858))
				{
					if (((FIXGroup)definition).ContainsField(541))
					{
						text7 = text7 + StringTable.StringLookup.GetString(3200) + definition.MaturityDate.ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
					}
					if (definition.SecurityType == StringTable.StringLookup.GetString(4858))
					{
						if (((FIXGroup)definition).ContainsField(202))
						{
							text7 = string.Concat(text7, StringTable.StringLookup.GetString(3200), definition.StrikePrice);
						}
						if (((FIXGroup)definition).ContainsField(201))
						{
							switch (definition.PutOrCall)
							{
							case 0:
								text7 += StringTable.StringLookup.GetString(21462);
								break;
							case 1:
								text7 += StringTable.StringLookup.GetString(21470);
								break;
							}
						}
					}
				}
				return text7;
			}
			// Any other provider keeps the definition's Symbol unchanged.
			return definition.Symbol;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetUnderlyingSymbol(FIXUnderlyingsGroup underlyingsGroup)
		{
			string empty = string.Empty;
			if (((FIXGroup)underlyingsGroup).ContainsField(54))
			{
				// Only side characters '1' and '2' add a prefix; any other side character adds
				// nothing.
				switch (((FIXGroup)underlyingsGroup).GetCharValue(54))
				{
				case '1':
					empty += StringTable.StringLookup.GetString(3512);
					break;
				case '2':
					empty += StringTable.StringLookup.GetString(3506);
					break;
				}
			}
			if (((FIXGroup)underlyingsGroup).ContainsField(319))
			{
				empty = string.Concat(empty, ((FIXGroup)underlyingsGroup).GetDoubleValue(319), StringTable.StringLookup.GetString(21478));
			}
			// A full underlying maturity date (field 542) takes priority. Otherwise month and year
			// from field 313 are used with day 1, parsed the same way as in GetInstrumentSymbol.
			if (((FIXGroup)underlyingsGroup).ContainsField(542))
			{
				empty += underlyingsGroup.UnderlyingMaturityDate.ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
			}
			else if (((FIXGroup)underlyingsGroup).ContainsField(313))
			{
				int year = int.Parse(underlyingsGroup.UnderlyingMaturityMonthYear.Substring(0, 4), CultureInfo.InvariantCulture);
				int month = int.Parse(underlyingsGroup.UnderlyingMaturityMonthYear.Substring(4, 2), CultureInfo.InvariantCulture);
				empty += new DateTime(year, month, 1).ToString(StringTable.StringLookup.GetString(21448), CultureInfo.InvariantCulture);
			}
			return empty;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string[] GetSecurityTypes()
		{
			List<string> list = new List<string>();
			// Reflection collects the public static string fields declared directly on
			// FIXSecurityType and ignores fields of any other type. GetFields does not promise an
			// order, and the combo box sorts them anyway.
			foreach (FieldInfo field in typeof(FIXSecurityType).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Static | BindingFlags.Public))
			{
				if (field.FieldType == typeof(string))
				{
					list.Add((string)field.GetValue(null));
				}
			}
			return list.ToArray();
		}
	}
}
