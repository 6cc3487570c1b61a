/*
 * Lets the user describe how a CSV file maps onto an import template: separator, header line
 * count, culture, data type and bar size, where date and symbol come from, series naming,
 * instrument options, and which field each column holds. Every handler edits settings.Template
 * directly. When a change affects layout or validity, the handler calls UpdateView, which pushes
 * the whole template back into the controls, rebuilds the preview from the first lines of the
 * first file, and re-validates. The handleEvents flag is off during that refresh, so the control
 * events it raises are not written back. Templates can be saved to and loaded from template.ini in
 * the ini directory.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;

using DrameTix;
using DrameTix.FIX;
using DrameTix.Data;
using DrameTix.Instruments;
using DrameTix.Providers;
using Utilities;

namespace DrameTix.Shared.Data.Import.CSV
{
	/// <summary>
	/// Wizard page whose controls edit settings.Template in place. CanNext follows the template's
	/// completion state.
	/// </summary>
	public class TemplatePage : WizardPage
	{
		/// <summary>
		/// Owns the image list created in InitializeComponent, so Dispose releases it with the
		/// page.
		/// </summary>
		private IContainer components;
		private System.Windows.Forms.ListView previewListView;
		/// <summary>
		/// Menu shown on a header click. Its Column property holds the clicked preview column
		/// index, which is one more than the template column index because of the hidden first
		/// column.
		/// </summary>
		private ColumnContextMenu columnContextMenu;
		private System.Windows.Forms.Label templateLabel;
		private System.Windows.Forms.Panel bottomPanel;
		private System.Windows.Forms.ComboBox templateComboBox;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button loadButton;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage fieldsTabPage;
		private System.Windows.Forms.GroupBox csvGroupBox;
		private System.Windows.Forms.Panel separatorPanel;
		private System.Windows.Forms.ComboBox separatorComboBox;
		private System.Windows.Forms.Label separatorLabel;
		private System.Windows.Forms.GroupBox dataGroupBox;
		private System.Windows.Forms.Panel dataTypePanel;
		private System.Windows.Forms.ComboBox dataTypeComboBox;
		private System.Windows.Forms.Label dataTypeLabel;
		private System.Windows.Forms.GroupBox dateGroupBox;
		private System.Windows.Forms.Panel datePanel;
		private System.Windows.Forms.RadioButton dateManuallyRadioButton;
		private System.Windows.Forms.RadioButton dateColumnRadioButton;
		private System.Windows.Forms.DateTimePicker datePicker;
		private System.Windows.Forms.Panel dateSpacerPanel;
		private System.Windows.Forms.Panel dateMarginPanel;
		private System.Windows.Forms.GroupBox symbolGroupBox;
		private System.Windows.Forms.Panel symbolManuallyPanel;
		private System.Windows.Forms.TextBox symbolTextBox;
		private System.Windows.Forms.Panel symbolSpacerPanel;
		private System.Windows.Forms.RadioButton symbolManuallyRadioButton;
		private System.Windows.Forms.Panel symbolFileNamePanel;
		private System.Windows.Forms.RadioButton symbolFileNameRadioButton;
		private System.Windows.Forms.CheckBox cutExtensionCheckBox;
		private System.Windows.Forms.RadioButton symbolColumnRadioButton;
		private System.Windows.Forms.Panel symbolMarginPanel;
		private System.Windows.Forms.TabPage seriesTabPage;
		private System.Windows.Forms.GroupBox optionsGroupBox;
		private System.Windows.Forms.Panel createInstrumentPanel;
		private System.Windows.Forms.CheckBox createInstrumentCheckBox;
		private System.Windows.Forms.ComboBox securityTypeComboBox;
		private System.Windows.Forms.Panel optionsMarginPanel;
		private System.Windows.Forms.GroupBox nameGroupBox;
		private System.Windows.Forms.Panel customNamePanel;
		private System.Windows.Forms.TextBox seriesSuffixTextBox;
		private System.Windows.Forms.Panel customNameSpacerPanel;
		private System.Windows.Forms.Label customNameLabel;
		private System.Windows.Forms.RadioButton customNameRadioButton;
		private System.Windows.Forms.RadioButton standardNameRadioButton;
		private System.Windows.Forms.Panel nameMarginPanel;
		private System.Windows.Forms.GroupBox cultureGroupBox;
		private System.Windows.Forms.Panel culturePanel;
		private System.Windows.Forms.Label cultureLabel;
		private System.Windows.Forms.ComboBox cultureComboBox;
		/// <summary>
		/// Raw text of up to 50 lines from the first file. Both the column count and the preview
		/// are built from these lines.
		/// </summary>
		private ArrayList lines = new ArrayList();
		/// <summary>
		/// Off until the first UpdateView completes, and off again during every refresh, so
		/// handlers ignore changes made by code and only react to the user.
		/// </summary>
		private bool handleEvents = false;
		private Panel spacerPanel2;
		private Panel spacerPanel1;
		/// <summary>
		/// Zero-width first column of the preview. It makes preview column n + 1 show template
		/// column n, so menu handlers subtract one from the clicked index.
		/// </summary>
		private ColumnHeader emptyColumnHeader;
		private ImageList statusImageList;
		private System.Windows.Forms.Label statusImageLabel;
		private Label statusLabel;
		private System.Windows.Forms.Panel headerPanel;
		private System.Windows.Forms.NumericUpDown headerSizeUpDown;
		private System.Windows.Forms.Label linesLabel;
		private NumericUpDown barSizeUpDown;
		private Label barSizeLabel;
		private System.Windows.Forms.Label headerSizeLabel;
		private System.Windows.Forms.Panel barSizePanel;
		private System.Windows.Forms.CheckBox clearSeriesCheckBox;
		private Panel bottomSpacerPanel;

		/// <summary>
		/// Fills the combo boxes and the column menu once. Nothing is selected here; the first
		/// UpdateView picks items to match the template.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TemplatePage()
		{
			this.InitializeComponent();
			// One item per supported separator; UpdateView selects the one that equals the
			// template's separator.
			separatorComboBox.Items.Add(new SeparatorItem(Separator.Tab));
			separatorComboBox.Items.Add(new SeparatorItem(Separator.Comma));
			separatorComboBox.Items.Add(new SeparatorItem(Separator.Semicolon));
			separatorComboBox.Items.Add(new SeparatorItem(Separator.Space));

			cultureComboBox.BeginUpdate();

			// Lists every installed Win32 culture. Sorted is set after filling, and the
			// Begin/EndUpdate pair avoids redrawing per item.
			foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.InstalledWin32Cultures))
				cultureComboBox.Items.Add(new CultureInfoItem(cultureInfo));
			
			cultureComboBox.Sorted = true;
			cultureComboBox.EndUpdate();

			// Each data type carries the column types it allows. UpdateView resets columns outside
			// that list, and the context menu hides them. For example, Daily offers Date but
			// neither DateTime nor Time.
			dataTypeComboBox.Items.AddRange(
				new DataTypeItem[] { 
				new DataTypeItem(DataType.Daily, new ColumnType[] { ColumnType.Symbol, ColumnType.Date, ColumnType.Open, ColumnType.High, ColumnType.Low, ColumnType.Close, ColumnType.Volume, ColumnType.OpenInt, ColumnType.Skipped } ),
				new DataTypeItem(DataType.Bar,  new ColumnType[] { ColumnType.Symbol, ColumnType.DateTime, ColumnType.Date, ColumnType.Time, ColumnType.Open, ColumnType.High, ColumnType.Low, ColumnType.Close, ColumnType.Volume, ColumnType.OpenInt, ColumnType.Skipped } ),
				new DataTypeItem(DataType.Trade, new ColumnType[] { ColumnType.Symbol, ColumnType.DateTime, ColumnType.Date, ColumnType.Time, ColumnType.Price, ColumnType.Size, ColumnType.Skipped } ),
				new DataTypeItem(DataType.Quote, new ColumnType[] { ColumnType.Symbol, ColumnType.DateTime, ColumnType.Date, ColumnType.Time, ColumnType.Bid, ColumnType.BidSize, ColumnType.Ask, ColumnType.AskSize, ColumnType.Skipped } )} );

            // Top-level entries assign a column type directly. DateTime, Date and Time open
            // submenus that offer preset formats or a custom format through
            // customFormatMenuItem_Click. Entries built from looked-up text 3506 carry no handler.
            columnContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                new ColumnMenuItem(ColumnType.Symbol, new EventHandler(columnMenuItem_Click)),
                new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                new ColumnMenuItem(ColumnType.DateTime, new System.Windows.Forms.MenuItem[] {
                    new ColumnMenuItem(ColumnType.DateTime, StringTable.StringLookup.Get(15710), new EventHandler(columnMenuItem_Click)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(15752), new EventHandler(customFormatMenuItem_Click)) }),
                new ColumnMenuItem(ColumnType.Date, new System.Windows.Forms.MenuItem[] {
                    new ColumnMenuItem(ColumnType.Date, StringTable.StringLookup.Get(15774), new EventHandler(columnMenuItem_Click)),
                    new ColumnMenuItem(ColumnType.Date, StringTable.StringLookup.Get(15794), new EventHandler(columnMenuItem_Click)),
                    new ColumnMenuItem(ColumnType.Date, StringTable.StringLookup.Get(15814), new EventHandler(columnMenuItem_Click)),
                    new ColumnMenuItem(ColumnType.Date, StringTable.StringLookup.Get(15834), new EventHandler(columnMenuItem_Click)),
                    new ColumnMenuItem(ColumnType.Date, StringTable.StringLookup.Get(15854), new EventHandler(columnMenuItem_Click)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(15752), new EventHandler(customFormatMenuItem_Click)) }),
                new ColumnMenuItem(ColumnType.Time, new System.Windows.Forms.MenuItem[] {
                    new ColumnMenuItem(ColumnType.Time, StringTable.StringLookup.Get(15874), new EventHandler(columnMenuItem_Click)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                    new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(15752), new EventHandler(customFormatMenuItem_Click)) }),
                new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                new ColumnMenuItem(ColumnType.Price, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Size, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Bid, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.BidSize, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Ask, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.AskSize, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Open, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.High, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Low, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Close, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.Volume, new EventHandler(columnMenuItem_Click)),
                new ColumnMenuItem(ColumnType.OpenInt, new EventHandler(columnMenuItem_Click)),
                new System.Windows.Forms.MenuItem(StringTable.StringLookup.Get(3506)),
                new ColumnMenuItem(ColumnType.Skipped, new EventHandler(columnMenuItem_Click)) });

            {
				// Builds the security type list by reflection over the public static fields of
				// FIXSecurityType: the field name is shown and the field value, read as a string,
				// is stored. A non-string field gets a null value.
				Type type = typeof(FIXSecurityType);
				FieldInfo[] fields = type.GetFields( BindingFlags.Public | BindingFlags.Static);
				foreach (FieldInfo field in fields) {
                    securityTypeComboBox.Items.Add(new NamedValue(field.Name, field.GetValue(null) as string));
				}
				securityTypeComboBox.Sorted = true;
			}
		}

		/// <summary>
		/// Standard dispose pattern: the container's components are released only on an explicit
		/// dispose, then the base control is disposed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose( bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The page has a two-tab settings area on top, the preview filling the
		/// middle and a template bar at the bottom. Bar size is limited to 1–86400 and starts at
		/// 60. Header size is read-only text, so it changes through the arrows only. The symbol
		/// radio buttons have AutoCheck off, so only UpdateView checks them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplatePage));
			this.previewListView = new System.Windows.Forms.ListView();
			this.emptyColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.columnContextMenu = new ColumnContextMenu();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.statusLabel = new System.Windows.Forms.Label();
			this.statusImageLabel = new System.Windows.Forms.Label();
			this.statusImageList = new System.Windows.Forms.ImageList(this.components);
			this.saveButton = new System.Windows.Forms.Button();
			this.spacerPanel2 = new System.Windows.Forms.Panel();
			this.loadButton = new System.Windows.Forms.Button();
			this.spacerPanel1 = new System.Windows.Forms.Panel();
			this.templateComboBox = new System.Windows.Forms.ComboBox();
			this.templateLabel = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.fieldsTabPage = new System.Windows.Forms.TabPage();
			this.symbolGroupBox = new System.Windows.Forms.GroupBox();
			this.symbolManuallyPanel = new System.Windows.Forms.Panel();
			this.symbolTextBox = new System.Windows.Forms.TextBox();
			this.symbolSpacerPanel = new System.Windows.Forms.Panel();
			this.symbolManuallyRadioButton = new System.Windows.Forms.RadioButton();
			this.symbolFileNamePanel = new System.Windows.Forms.Panel();
			this.cutExtensionCheckBox = new System.Windows.Forms.CheckBox();
			this.symbolFileNameRadioButton = new System.Windows.Forms.RadioButton();
			this.symbolColumnRadioButton = new System.Windows.Forms.RadioButton();
			this.symbolMarginPanel = new System.Windows.Forms.Panel();
			this.dateGroupBox = new System.Windows.Forms.GroupBox();
			this.datePanel = new System.Windows.Forms.Panel();
			this.datePicker = new System.Windows.Forms.DateTimePicker();
			this.dateSpacerPanel = new System.Windows.Forms.Panel();
			this.dateManuallyRadioButton = new System.Windows.Forms.RadioButton();
			this.dateColumnRadioButton = new System.Windows.Forms.RadioButton();
			this.dateMarginPanel = new System.Windows.Forms.Panel();
			this.dataGroupBox = new System.Windows.Forms.GroupBox();
			this.barSizePanel = new System.Windows.Forms.Panel();
			this.barSizeUpDown = new System.Windows.Forms.NumericUpDown();
			this.barSizeLabel = new System.Windows.Forms.Label();
			this.dataTypePanel = new System.Windows.Forms.Panel();
			this.dataTypeComboBox = new System.Windows.Forms.ComboBox();
			this.dataTypeLabel = new System.Windows.Forms.Label();
			this.csvGroupBox = new System.Windows.Forms.GroupBox();
			this.headerPanel = new System.Windows.Forms.Panel();
			this.headerSizeUpDown = new System.Windows.Forms.NumericUpDown();
			this.linesLabel = new System.Windows.Forms.Label();
			this.headerSizeLabel = new System.Windows.Forms.Label();
			this.separatorPanel = new System.Windows.Forms.Panel();
			this.separatorComboBox = new System.Windows.Forms.ComboBox();
			this.separatorLabel = new System.Windows.Forms.Label();
			this.seriesTabPage = new System.Windows.Forms.TabPage();
			this.optionsGroupBox = new System.Windows.Forms.GroupBox();
			this.clearSeriesCheckBox = new System.Windows.Forms.CheckBox();
			this.createInstrumentPanel = new System.Windows.Forms.Panel();
			this.createInstrumentCheckBox = new System.Windows.Forms.CheckBox();
			this.securityTypeComboBox = new System.Windows.Forms.ComboBox();
			this.optionsMarginPanel = new System.Windows.Forms.Panel();
			this.nameGroupBox = new System.Windows.Forms.GroupBox();
			this.customNamePanel = new System.Windows.Forms.Panel();
			this.seriesSuffixTextBox = new System.Windows.Forms.TextBox();
			this.customNameSpacerPanel = new System.Windows.Forms.Panel();
			this.customNameLabel = new System.Windows.Forms.Label();
			this.customNameRadioButton = new System.Windows.Forms.RadioButton();
			this.standardNameRadioButton = new System.Windows.Forms.RadioButton();
			this.nameMarginPanel = new System.Windows.Forms.Panel();
			this.cultureGroupBox = new System.Windows.Forms.GroupBox();
			this.culturePanel = new System.Windows.Forms.Panel();
			this.cultureLabel = new System.Windows.Forms.Label();
			this.cultureComboBox = new System.Windows.Forms.ComboBox();
			this.bottomSpacerPanel = new System.Windows.Forms.Panel();
			this.bottomPanel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.fieldsTabPage.SuspendLayout();
			this.symbolGroupBox.SuspendLayout();
			this.symbolManuallyPanel.SuspendLayout();
			this.symbolFileNamePanel.SuspendLayout();
			this.dateGroupBox.SuspendLayout();
			this.datePanel.SuspendLayout();
			this.dataGroupBox.SuspendLayout();
			this.barSizePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.barSizeUpDown)).BeginInit();
			this.dataTypePanel.SuspendLayout();
			this.csvGroupBox.SuspendLayout();
			this.headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.headerSizeUpDown)).BeginInit();
			this.separatorPanel.SuspendLayout();
			this.seriesTabPage.SuspendLayout();
			this.optionsGroupBox.SuspendLayout();
			this.createInstrumentPanel.SuspendLayout();
			this.nameGroupBox.SuspendLayout();
			this.customNamePanel.SuspendLayout();
			this.cultureGroupBox.SuspendLayout();
			this.culturePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// previewListView
			// 
			this.previewListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.previewListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.emptyColumnHeader});
			this.previewListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.previewListView.FullRowSelect = true;
			this.previewListView.Location = new System.Drawing.Point(0, 136);
			this.previewListView.Name = "previewListView";
			this.previewListView.Size = new System.Drawing.Size(680, 144);
			this.previewListView.TabIndex = 4;
			this.previewListView.UseCompatibleStateImageBehavior = false;
			this.previewListView.View = System.Windows.Forms.View.Details;
			this.previewListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.previewListView_ColumnClick);
			// 
			// emptyColumnHeader
			// 
			this.emptyColumnHeader.Text = "";
			this.emptyColumnHeader.Width = 0;
			// 
			// columnContextMenu
			// 
            this.columnContextMenu.Column = 0;
            this.columnContextMenu.Popup += new EventHandler(this.columnContextMenu_Popup);
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.statusLabel);
			this.bottomPanel.Controls.Add(this.statusImageLabel);
			this.bottomPanel.Controls.Add(this.saveButton);
			this.bottomPanel.Controls.Add(this.spacerPanel2);
			this.bottomPanel.Controls.Add(this.loadButton);
			this.bottomPanel.Controls.Add(this.spacerPanel1);
			this.bottomPanel.Controls.Add(this.templateComboBox);
			this.bottomPanel.Controls.Add(this.templateLabel);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomPanel.Location = new System.Drawing.Point(0, 288);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(680, 24);
			this.bottomPanel.TabIndex = 5;
			// 
			// statusLabel
			// 
			this.statusLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.statusLabel.Location = new System.Drawing.Point(416, 0);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(240, 24);
			this.statusLabel.TabIndex = 7;
			this.statusLabel.Text = "Template is not completed";
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.statusLabel.Click += new EventHandler(this.statusLabel_Click);
			// 
			// statusImageLabel
			// 
			this.statusImageLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.statusImageLabel.ImageList = this.statusImageList;
			this.statusImageLabel.Location = new System.Drawing.Point(656, 0);
			this.statusImageLabel.Name = "statusImageLabel";
			this.statusImageLabel.Size = new System.Drawing.Size(24, 24);
			this.statusImageLabel.TabIndex = 6;
			this.statusImageLabel.Click += new EventHandler(this.statusImageLabel_Click);
			// 
			// statusImageList
			// 
			this.statusImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("statusImageList.ImageStream")));
			this.statusImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.statusImageList.Images.SetKeyName(0, "");
			this.statusImageList.Images.SetKeyName(1, "");
			// 
			// saveButton
			// 
			this.saveButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.saveButton.Location = new System.Drawing.Point(264, 0);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(64, 24);
			this.saveButton.TabIndex = 2;
			this.saveButton.Text = "Save ...";
			this.saveButton.Click += new EventHandler(this.saveButton_Click);
			// 
			// spacerPanel2
			// 
			this.spacerPanel2.Dock = System.Windows.Forms.DockStyle.Left;
			this.spacerPanel2.Location = new System.Drawing.Point(256, 0);
			this.spacerPanel2.Name = "spacerPanel2";
			this.spacerPanel2.Size = new System.Drawing.Size(8, 24);
			this.spacerPanel2.TabIndex = 5;
			// 
			// loadButton
			// 
			this.loadButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.loadButton.Location = new System.Drawing.Point(192, 0);
			this.loadButton.Name = "loadButton";
			this.loadButton.Size = new System.Drawing.Size(64, 24);
			this.loadButton.TabIndex = 4;
			this.loadButton.Text = "Load";
			this.loadButton.Click += new EventHandler(this.loadButton_Click);
			// 
			// spacerPanel1
			// 
			this.spacerPanel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.spacerPanel1.Location = new System.Drawing.Point(184, 0);
			this.spacerPanel1.Name = "spacerPanel1";
			this.spacerPanel1.Size = new System.Drawing.Size(8, 24);
			this.spacerPanel1.TabIndex = 3;
			// 
			// templateComboBox
			// 
			this.templateComboBox.Dock = System.Windows.Forms.DockStyle.Left;
			this.templateComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateComboBox.Location = new System.Drawing.Point(56, 0);
			this.templateComboBox.Name = "templateComboBox";
			this.templateComboBox.Size = new System.Drawing.Size(128, 21);
			this.templateComboBox.TabIndex = 1;
			// 
			// templateLabel
			// 
			this.templateLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.templateLabel.Location = new System.Drawing.Point(0, 0);
			this.templateLabel.Name = "templateLabel";
			this.templateLabel.Size = new System.Drawing.Size(56, 24);
			this.templateLabel.TabIndex = 0;
			this.templateLabel.Text = "Template";
			this.templateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.fieldsTabPage);
			this.tabControl.Controls.Add(this.seriesTabPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Multiline = true;
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(680, 136);
			this.tabControl.TabIndex = 6;
			// 
			// fieldsTabPage
			// 
			this.fieldsTabPage.Controls.Add(this.symbolGroupBox);
			this.fieldsTabPage.Controls.Add(this.dateGroupBox);
			this.fieldsTabPage.Controls.Add(this.dataGroupBox);
			this.fieldsTabPage.Controls.Add(this.csvGroupBox);
			this.fieldsTabPage.Location = new System.Drawing.Point(4, 22);
			this.fieldsTabPage.Name = "fieldsTabPage";
			this.fieldsTabPage.Size = new System.Drawing.Size(672, 110);
			this.fieldsTabPage.TabIndex = 0;
			this.fieldsTabPage.Text = "Fields";
			// 
			// symbolGroupBox
			// 
			this.symbolGroupBox.Controls.Add(this.symbolManuallyPanel);
			this.symbolGroupBox.Controls.Add(this.symbolFileNamePanel);
			this.symbolGroupBox.Controls.Add(this.symbolColumnRadioButton);
			this.symbolGroupBox.Controls.Add(this.symbolMarginPanel);
			this.symbolGroupBox.Location = new System.Drawing.Point(504, 8);
			this.symbolGroupBox.Name = "symbolGroupBox";
			this.symbolGroupBox.Size = new System.Drawing.Size(160, 96);
			this.symbolGroupBox.TabIndex = 4;
			this.symbolGroupBox.TabStop = false;
			this.symbolGroupBox.Text = "Symbol";
			// 
			// symbolManuallyPanel
			// 
			this.symbolManuallyPanel.Controls.Add(this.symbolTextBox);
			this.symbolManuallyPanel.Controls.Add(this.symbolSpacerPanel);
			this.symbolManuallyPanel.Controls.Add(this.symbolManuallyRadioButton);
			this.symbolManuallyPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.symbolManuallyPanel.Location = new System.Drawing.Point(8, 64);
			this.symbolManuallyPanel.Name = "symbolManuallyPanel";
			this.symbolManuallyPanel.Size = new System.Drawing.Size(149, 24);
			this.symbolManuallyPanel.TabIndex = 3;
			// 
			// symbolTextBox
			// 
			this.symbolTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.symbolTextBox.Location = new System.Drawing.Point(72, 0);
			this.symbolTextBox.Name = "symbolTextBox";
			this.symbolTextBox.Size = new System.Drawing.Size(69, 20);
			this.symbolTextBox.TabIndex = 2;
			this.symbolTextBox.TextChanged += new EventHandler(this.symbolTextBox_TextChanged);
			// 
			// symbolSpacerPanel
			// 
			this.symbolSpacerPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.symbolSpacerPanel.Location = new System.Drawing.Point(141, 0);
			this.symbolSpacerPanel.Name = "symbolSpacerPanel";
			this.symbolSpacerPanel.Size = new System.Drawing.Size(8, 24);
			this.symbolSpacerPanel.TabIndex = 1;
			// 
			// symbolManuallyRadioButton
			// 
			this.symbolManuallyRadioButton.AutoCheck = false;
			this.symbolManuallyRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.symbolManuallyRadioButton.Location = new System.Drawing.Point(0, 0);
			this.symbolManuallyRadioButton.Name = "symbolManuallyRadioButton";
			this.symbolManuallyRadioButton.Size = new System.Drawing.Size(72, 24);
			this.symbolManuallyRadioButton.TabIndex = 0;
			this.symbolManuallyRadioButton.Text = "Manually";
			this.symbolManuallyRadioButton.Click += new EventHandler(this.symbolRadioButton_Click);
			// 
			// symbolFileNamePanel
			// 
			this.symbolFileNamePanel.Controls.Add(this.cutExtensionCheckBox);
			this.symbolFileNamePanel.Controls.Add(this.symbolFileNameRadioButton);
			this.symbolFileNamePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.symbolFileNamePanel.Location = new System.Drawing.Point(8, 40);
			this.symbolFileNamePanel.Name = "symbolFileNamePanel";
			this.symbolFileNamePanel.Size = new System.Drawing.Size(149, 24);
			this.symbolFileNamePanel.TabIndex = 1;
			// 
			// cutExtensionCheckBox
			// 
			this.cutExtensionCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cutExtensionCheckBox.Location = new System.Drawing.Point(72, 0);
			this.cutExtensionCheckBox.Name = "cutExtensionCheckBox";
			this.cutExtensionCheckBox.Size = new System.Drawing.Size(77, 24);
			this.cutExtensionCheckBox.TabIndex = 1;
			this.cutExtensionCheckBox.Text = "cut extension";
			this.cutExtensionCheckBox.CheckStateChanged += new EventHandler(this.cutExtensionCheckBox_CheckStateChanged);
			// 
			// symbolFileNameRadioButton
			// 
			this.symbolFileNameRadioButton.AutoCheck = false;
			this.symbolFileNameRadioButton.Dock = System.Windows.Forms.DockStyle.Left;
			this.symbolFileNameRadioButton.Location = new System.Drawing.Point(0, 0);
			this.symbolFileNameRadioButton.Name = "symbolFileNameRadioButton";
			this.symbolFileNameRadioButton.Size = new System.Drawing.Size(72, 24);
			this.symbolFileNameRadioButton.TabIndex = 0;
			this.symbolFileNameRadioButton.Text = "FileName";
			this.symbolFileNameRadioButton.Click += new EventHandler(this.symbolRadioButton_Click);
			// 
			// symbolColumnRadioButton
			// 
			this.symbolColumnRadioButton.AutoCheck = false;
			this.symbolColumnRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.symbolColumnRadioButton.Location = new System.Drawing.Point(8, 16);
			this.symbolColumnRadioButton.Name = "symbolColumnRadioButton";
			this.symbolColumnRadioButton.Size = new System.Drawing.Size(149, 24);
			this.symbolColumnRadioButton.TabIndex = 2;
			this.symbolColumnRadioButton.Text = "Column";
			this.symbolColumnRadioButton.Click += new EventHandler(this.symbolRadioButton_Click);
			// 
			// symbolMarginPanel
			// 
			this.symbolMarginPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.symbolMarginPanel.Location = new System.Drawing.Point(3, 16);
			this.symbolMarginPanel.Name = "symbolMarginPanel";
			this.symbolMarginPanel.Size = new System.Drawing.Size(5, 77);
			this.symbolMarginPanel.TabIndex = 0;
			// 
			// dateGroupBox
			// 
			this.dateGroupBox.Controls.Add(this.datePanel);
			this.dateGroupBox.Controls.Add(this.dateManuallyRadioButton);
			this.dateGroupBox.Controls.Add(this.dateColumnRadioButton);
			this.dateGroupBox.Controls.Add(this.dateMarginPanel);
			this.dateGroupBox.Location = new System.Drawing.Point(352, 8);
			this.dateGroupBox.Name = "dateGroupBox";
			this.dateGroupBox.Size = new System.Drawing.Size(144, 96);
			this.dateGroupBox.TabIndex = 3;
			this.dateGroupBox.TabStop = false;
			this.dateGroupBox.Text = "Date";
			// 
			// datePanel
			// 
			this.datePanel.Controls.Add(this.datePicker);
			this.datePanel.Controls.Add(this.dateSpacerPanel);
			this.datePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.datePanel.Location = new System.Drawing.Point(8, 64);
			this.datePanel.Name = "datePanel";
			this.datePanel.Size = new System.Drawing.Size(133, 29);
			this.datePanel.TabIndex = 3;
			// 
			// datePicker
			// 
			this.datePicker.Dock = System.Windows.Forms.DockStyle.Right;
			this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datePicker.Location = new System.Drawing.Point(21, 0);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(104, 20);
			this.datePicker.TabIndex = 1;
			this.datePicker.ValueChanged += new EventHandler(this.datePicker_ValueChanged);
			// 
			// dateSpacerPanel
			// 
			this.dateSpacerPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.dateSpacerPanel.Location = new System.Drawing.Point(125, 0);
			this.dateSpacerPanel.Name = "dateSpacerPanel";
			this.dateSpacerPanel.Size = new System.Drawing.Size(8, 29);
			this.dateSpacerPanel.TabIndex = 0;
			// 
			// dateManuallyRadioButton
			// 
			this.dateManuallyRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.dateManuallyRadioButton.Location = new System.Drawing.Point(8, 40);
			this.dateManuallyRadioButton.Name = "dateManuallyRadioButton";
			this.dateManuallyRadioButton.Size = new System.Drawing.Size(133, 24);
			this.dateManuallyRadioButton.TabIndex = 2;
			this.dateManuallyRadioButton.Text = "Manually";
			this.dateManuallyRadioButton.CheckedChanged += new EventHandler(this.dateManuallyRadioButton_CheckedChanged);
			// 
			// dateColumnRadioButton
			// 
			this.dateColumnRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.dateColumnRadioButton.Location = new System.Drawing.Point(8, 16);
			this.dateColumnRadioButton.Name = "dateColumnRadioButton";
			this.dateColumnRadioButton.Size = new System.Drawing.Size(133, 24);
			this.dateColumnRadioButton.TabIndex = 1;
			this.dateColumnRadioButton.Text = "Column";
			this.dateColumnRadioButton.CheckedChanged += new EventHandler(this.dateColumnRadioButton_CheckedChanged);
			// 
			// dateMarginPanel
			// 
			this.dateMarginPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.dateMarginPanel.Location = new System.Drawing.Point(3, 16);
			this.dateMarginPanel.Name = "dateMarginPanel";
			this.dateMarginPanel.Size = new System.Drawing.Size(5, 77);
			this.dateMarginPanel.TabIndex = 0;
			// 
			// dataGroupBox
			// 
			this.dataGroupBox.Controls.Add(this.barSizePanel);
			this.dataGroupBox.Controls.Add(this.dataTypePanel);
			this.dataGroupBox.Location = new System.Drawing.Point(184, 8);
			this.dataGroupBox.Name = "dataGroupBox";
			this.dataGroupBox.Size = new System.Drawing.Size(160, 96);
			this.dataGroupBox.TabIndex = 2;
			this.dataGroupBox.TabStop = false;
			this.dataGroupBox.Text = "Data";
			// 
			// barSizePanel
			// 
			this.barSizePanel.Controls.Add(this.barSizeUpDown);
			this.barSizePanel.Controls.Add(this.barSizeLabel);
			this.barSizePanel.Location = new System.Drawing.Point(8, 48);
			this.barSizePanel.Name = "barSizePanel";
			this.barSizePanel.Size = new System.Drawing.Size(144, 24);
			this.barSizePanel.TabIndex = 1;
			// 
			// barSizeUpDown
			// 
			this.barSizeUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.barSizeUpDown.Location = new System.Drawing.Point(74, 0);
			this.barSizeUpDown.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
			this.barSizeUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.barSizeUpDown.Name = "barSizeUpDown";
			this.barSizeUpDown.Size = new System.Drawing.Size(70, 20);
			this.barSizeUpDown.TabIndex = 1;
			this.barSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.barSizeUpDown.Value = new decimal(new int[] {
            60,
            0,
            0,
            0});
			this.barSizeUpDown.ValueChanged += new EventHandler(this.barSizeUpDown_ValueChanged);
			// 
			// barSizeLabel
			// 
			this.barSizeLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.barSizeLabel.Location = new System.Drawing.Point(0, 0);
			this.barSizeLabel.Name = "barSizeLabel";
			this.barSizeLabel.Size = new System.Drawing.Size(74, 24);
			this.barSizeLabel.TabIndex = 0;
			this.barSizeLabel.Text = "Bar Size";
			this.barSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dataTypePanel
			// 
			this.dataTypePanel.Controls.Add(this.dataTypeComboBox);
			this.dataTypePanel.Controls.Add(this.dataTypeLabel);
			this.dataTypePanel.Location = new System.Drawing.Point(8, 16);
			this.dataTypePanel.Name = "dataTypePanel";
			this.dataTypePanel.Size = new System.Drawing.Size(144, 24);
			this.dataTypePanel.TabIndex = 0;
			// 
			// dataTypeComboBox
			// 
			this.dataTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.dataTypeComboBox.Location = new System.Drawing.Point(48, 0);
			this.dataTypeComboBox.Name = "dataTypeComboBox";
			this.dataTypeComboBox.Size = new System.Drawing.Size(96, 21);
			this.dataTypeComboBox.TabIndex = 1;
			this.dataTypeComboBox.SelectedIndexChanged += new EventHandler(this.dataTypeComboBox_SelectedIndexChanged);
			// 
			// dataTypeLabel
			// 
			this.dataTypeLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.dataTypeLabel.Location = new System.Drawing.Point(0, 0);
			this.dataTypeLabel.Name = "dataTypeLabel";
			this.dataTypeLabel.Size = new System.Drawing.Size(48, 24);
			this.dataTypeLabel.TabIndex = 0;
			this.dataTypeLabel.Text = "Type";
			this.dataTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// csvGroupBox
			// 
			this.csvGroupBox.Controls.Add(this.headerPanel);
			this.csvGroupBox.Controls.Add(this.separatorPanel);
			this.csvGroupBox.Location = new System.Drawing.Point(8, 8);
			this.csvGroupBox.Name = "csvGroupBox";
			this.csvGroupBox.Size = new System.Drawing.Size(168, 96);
			this.csvGroupBox.TabIndex = 1;
			this.csvGroupBox.TabStop = false;
			this.csvGroupBox.Text = "CSV";
			// 
			// headerPanel
			// 
			this.headerPanel.Controls.Add(this.headerSizeUpDown);
			this.headerPanel.Controls.Add(this.linesLabel);
			this.headerPanel.Controls.Add(this.headerSizeLabel);
			this.headerPanel.Location = new System.Drawing.Point(8, 48);
			this.headerPanel.Name = "headerPanel";
			this.headerPanel.Size = new System.Drawing.Size(152, 24);
			this.headerPanel.TabIndex = 6;
			// 
			// headerSizeUpDown
			// 
			this.headerSizeUpDown.BackColor = System.Drawing.SystemColors.Window;
			this.headerSizeUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
			this.headerSizeUpDown.Location = new System.Drawing.Point(72, 0);
			this.headerSizeUpDown.Name = "headerSizeUpDown";
			this.headerSizeUpDown.ReadOnly = true;
			this.headerSizeUpDown.Size = new System.Drawing.Size(48, 20);
			this.headerSizeUpDown.TabIndex = 6;
			this.headerSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.headerSizeUpDown.ValueChanged += new EventHandler(this.headerSizeUpDown_ValueChanged);
			// 
			// linesLabel
			// 
			this.linesLabel.Dock = System.Windows.Forms.DockStyle.Right;
			this.linesLabel.Location = new System.Drawing.Point(120, 0);
			this.linesLabel.Name = "linesLabel";
			this.linesLabel.Size = new System.Drawing.Size(32, 24);
			this.linesLabel.TabIndex = 5;
			this.linesLabel.Text = "lines";
			this.linesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// headerSizeLabel
			// 
			this.headerSizeLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.headerSizeLabel.Location = new System.Drawing.Point(0, 0);
			this.headerSizeLabel.Name = "headerSizeLabel";
			this.headerSizeLabel.Size = new System.Drawing.Size(72, 24);
			this.headerSizeLabel.TabIndex = 3;
			this.headerSizeLabel.Text = "Header Size";
			this.headerSizeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// separatorPanel
			// 
			this.separatorPanel.Controls.Add(this.separatorComboBox);
			this.separatorPanel.Controls.Add(this.separatorLabel);
			this.separatorPanel.Location = new System.Drawing.Point(8, 16);
			this.separatorPanel.Name = "separatorPanel";
			this.separatorPanel.Size = new System.Drawing.Size(152, 24);
			this.separatorPanel.TabIndex = 5;
			// 
			// separatorComboBox
			// 
			this.separatorComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.separatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.separatorComboBox.Location = new System.Drawing.Point(72, 0);
			this.separatorComboBox.Name = "separatorComboBox";
			this.separatorComboBox.Size = new System.Drawing.Size(80, 21);
			this.separatorComboBox.TabIndex = 2;
			this.separatorComboBox.SelectedIndexChanged += new EventHandler(this.separatorComboBox_SelectedIndexChanged);
			// 
			// separatorLabel
			// 
			this.separatorLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.separatorLabel.Location = new System.Drawing.Point(0, 0);
			this.separatorLabel.Name = "separatorLabel";
			this.separatorLabel.Size = new System.Drawing.Size(72, 24);
			this.separatorLabel.TabIndex = 1;
			this.separatorLabel.Text = "Separator";
			this.separatorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// seriesTabPage
			// 
			this.seriesTabPage.Controls.Add(this.optionsGroupBox);
			this.seriesTabPage.Controls.Add(this.nameGroupBox);
			this.seriesTabPage.Controls.Add(this.cultureGroupBox);
			this.seriesTabPage.Location = new System.Drawing.Point(4, 22);
			this.seriesTabPage.Name = "seriesTabPage";
			this.seriesTabPage.Size = new System.Drawing.Size(672, 110);
			this.seriesTabPage.TabIndex = 1;
			this.seriesTabPage.Text = "Series";
			// 
			// optionsGroupBox
			// 
			this.optionsGroupBox.Controls.Add(this.clearSeriesCheckBox);
			this.optionsGroupBox.Controls.Add(this.createInstrumentPanel);
			this.optionsGroupBox.Controls.Add(this.optionsMarginPanel);
			this.optionsGroupBox.Location = new System.Drawing.Point(360, 8);
			this.optionsGroupBox.Name = "optionsGroupBox";
			this.optionsGroupBox.Size = new System.Drawing.Size(292, 96);
			this.optionsGroupBox.TabIndex = 2;
			this.optionsGroupBox.TabStop = false;
			this.optionsGroupBox.Text = "Options";
			// 
			// clearSeriesCheckBox
			// 
			this.clearSeriesCheckBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.clearSeriesCheckBox.Location = new System.Drawing.Point(8, 40);
			this.clearSeriesCheckBox.Name = "clearSeriesCheckBox";
			this.clearSeriesCheckBox.Size = new System.Drawing.Size(281, 23);
			this.clearSeriesCheckBox.TabIndex = 4;
			this.clearSeriesCheckBox.Text = "clear existing data in the target series";
			this.clearSeriesCheckBox.CheckedChanged += new EventHandler(this.clearSeriesCheckBox_CheckedChanged);
			// 
			// createInstrumentPanel
			// 
			this.createInstrumentPanel.Controls.Add(this.createInstrumentCheckBox);
			this.createInstrumentPanel.Controls.Add(this.securityTypeComboBox);
			this.createInstrumentPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.createInstrumentPanel.Location = new System.Drawing.Point(8, 16);
			this.createInstrumentPanel.Name = "createInstrumentPanel";
			this.createInstrumentPanel.Size = new System.Drawing.Size(281, 24);
			this.createInstrumentPanel.TabIndex = 5;
			// 
			// createInstrumentCheckBox
			// 
			this.createInstrumentCheckBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.createInstrumentCheckBox.Location = new System.Drawing.Point(0, 0);
			this.createInstrumentCheckBox.Name = "createInstrumentCheckBox";
			this.createInstrumentCheckBox.Size = new System.Drawing.Size(110, 24);
			this.createInstrumentCheckBox.TabIndex = 4;
			this.createInstrumentCheckBox.Text = "create instruments";
			this.createInstrumentCheckBox.CheckedChanged += new EventHandler(this.createInstrumentCheckBox_CheckedChanged);
			// 
			// securityTypeComboBox
			// 
			this.securityTypeComboBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.securityTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.securityTypeComboBox.FormattingEnabled = true;
			this.securityTypeComboBox.Location = new System.Drawing.Point(110, 0);
			this.securityTypeComboBox.Name = "securityTypeComboBox";
			this.securityTypeComboBox.Size = new System.Drawing.Size(160, 21);
			this.securityTypeComboBox.TabIndex = 0;
			this.securityTypeComboBox.SelectedIndexChanged += new EventHandler(this.securityTypeComboBox_SelectedIndexChanged);
			// 
			// optionsMarginPanel
			// 
			this.optionsMarginPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.optionsMarginPanel.Location = new System.Drawing.Point(3, 16);
			this.optionsMarginPanel.Name = "optionsMarginPanel";
			this.optionsMarginPanel.Size = new System.Drawing.Size(5, 77);
			this.optionsMarginPanel.TabIndex = 2;
			// 
			// nameGroupBox
			// 
			this.nameGroupBox.Controls.Add(this.customNamePanel);
			this.nameGroupBox.Controls.Add(this.customNameRadioButton);
			this.nameGroupBox.Controls.Add(this.standardNameRadioButton);
			this.nameGroupBox.Controls.Add(this.nameMarginPanel);
			this.nameGroupBox.Location = new System.Drawing.Point(184, 8);
			this.nameGroupBox.Name = "nameGroupBox";
			this.nameGroupBox.Size = new System.Drawing.Size(168, 96);
			this.nameGroupBox.TabIndex = 1;
			this.nameGroupBox.TabStop = false;
			this.nameGroupBox.Text = "Name";
			// 
			// customNamePanel
			// 
			this.customNamePanel.Controls.Add(this.seriesSuffixTextBox);
			this.customNamePanel.Controls.Add(this.customNameSpacerPanel);
			this.customNamePanel.Controls.Add(this.customNameLabel);
			this.customNamePanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.customNamePanel.Location = new System.Drawing.Point(8, 64);
			this.customNamePanel.Name = "customNamePanel";
			this.customNamePanel.Size = new System.Drawing.Size(157, 24);
			this.customNamePanel.TabIndex = 3;
			// 
			// seriesSuffixTextBox
			// 
			this.seriesSuffixTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.seriesSuffixTextBox.Location = new System.Drawing.Point(64, 0);
			this.seriesSuffixTextBox.Name = "seriesSuffixTextBox";
			this.seriesSuffixTextBox.Size = new System.Drawing.Size(85, 20);
			this.seriesSuffixTextBox.TabIndex = 2;
			this.seriesSuffixTextBox.TextChanged += new EventHandler(this.seriesSuffixTextBox_TextChanged);
			// 
			// customNameSpacerPanel
			// 
			this.customNameSpacerPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.customNameSpacerPanel.Location = new System.Drawing.Point(149, 0);
			this.customNameSpacerPanel.Name = "customNameSpacerPanel";
			this.customNameSpacerPanel.Size = new System.Drawing.Size(8, 24);
			this.customNameSpacerPanel.TabIndex = 1;
			// 
			// customNameLabel
			// 
			this.customNameLabel.Dock = System.Windows.Forms.DockStyle.Left;
			this.customNameLabel.Location = new System.Drawing.Point(0, 0);
			this.customNameLabel.Name = "customNameLabel";
			this.customNameLabel.Size = new System.Drawing.Size(64, 24);
			this.customNameLabel.TabIndex = 0;
			this.customNameLabel.Text = "custom:";
			this.customNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// customNameRadioButton
			// 
			this.customNameRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.customNameRadioButton.Location = new System.Drawing.Point(8, 40);
			this.customNameRadioButton.Name = "customNameRadioButton";
			this.customNameRadioButton.Size = new System.Drawing.Size(157, 24);
			this.customNameRadioButton.TabIndex = 2;
			this.customNameRadioButton.Text = "Custom Name:";
			this.customNameRadioButton.CheckedChanged += new EventHandler(this.customNameRadioButton_CheckedChanged);
			// 
			// standardNameRadioButton
			// 
			this.standardNameRadioButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.standardNameRadioButton.Location = new System.Drawing.Point(8, 16);
			this.standardNameRadioButton.Name = "standardNameRadioButton";
			this.standardNameRadioButton.Size = new System.Drawing.Size(157, 24);
			this.standardNameRadioButton.TabIndex = 0;
			this.standardNameRadioButton.Text = "Standard";
			this.standardNameRadioButton.CheckedChanged += new EventHandler(this.standardNameRadioButton_CheckedChanged);
			// 
			// nameMarginPanel
			// 
			this.nameMarginPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.nameMarginPanel.Location = new System.Drawing.Point(3, 16);
			this.nameMarginPanel.Name = "nameMarginPanel";
			this.nameMarginPanel.Size = new System.Drawing.Size(5, 77);
			this.nameMarginPanel.TabIndex = 1;
			// 
			// cultureGroupBox
			// 
			this.cultureGroupBox.Controls.Add(this.culturePanel);
			this.cultureGroupBox.Location = new System.Drawing.Point(8, 8);
			this.cultureGroupBox.Name = "cultureGroupBox";
			this.cultureGroupBox.Size = new System.Drawing.Size(168, 96);
			this.cultureGroupBox.TabIndex = 0;
			this.cultureGroupBox.TabStop = false;
			this.cultureGroupBox.Text = "CSV";
			// 
			// culturePanel
			// 
			this.culturePanel.Controls.Add(this.cultureLabel);
			this.culturePanel.Controls.Add(this.cultureComboBox);
			this.culturePanel.Location = new System.Drawing.Point(8, 16);
			this.culturePanel.Name = "culturePanel";
			this.culturePanel.Size = new System.Drawing.Size(152, 40);
			this.culturePanel.TabIndex = 8;
			// 
			// cultureLabel
			// 
			this.cultureLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cultureLabel.Location = new System.Drawing.Point(0, 0);
			this.cultureLabel.Name = "cultureLabel";
			this.cultureLabel.Size = new System.Drawing.Size(152, 19);
			this.cultureLabel.TabIndex = 1;
			this.cultureLabel.Text = "CultureInfo";
			this.cultureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cultureComboBox
			// 
			this.cultureComboBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.cultureComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cultureComboBox.Location = new System.Drawing.Point(0, 19);
			this.cultureComboBox.Name = "cultureComboBox";
			this.cultureComboBox.Size = new System.Drawing.Size(152, 21);
			this.cultureComboBox.TabIndex = 0;
			this.cultureComboBox.SelectedIndexChanged += new EventHandler(this.cultureComboBox_SelectedIndexChanged);
			// 
			// bottomSpacerPanel
			// 
			this.bottomSpacerPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bottomSpacerPanel.Location = new System.Drawing.Point(0, 280);
			this.bottomSpacerPanel.Name = "bottomSpacerPanel";
			this.bottomSpacerPanel.Size = new System.Drawing.Size(680, 8);
			this.bottomSpacerPanel.TabIndex = 7;
			// 
			// TemplatePage
			// 
			this.Controls.Add(this.previewListView);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.bottomSpacerPanel);
			this.Controls.Add(this.bottomPanel);
			this.Name = "TemplatePage";
			this.Size = new System.Drawing.Size(680, 312);
			this.bottomPanel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.fieldsTabPage.ResumeLayout(false);
			this.symbolGroupBox.ResumeLayout(false);
			this.symbolManuallyPanel.ResumeLayout(false);
			this.symbolManuallyPanel.PerformLayout();
			this.symbolFileNamePanel.ResumeLayout(false);
			this.dateGroupBox.ResumeLayout(false);
			this.datePanel.ResumeLayout(false);
			this.dataGroupBox.ResumeLayout(false);
			this.barSizePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.barSizeUpDown)).EndInit();
			this.dataTypePanel.ResumeLayout(false);
			this.csvGroupBox.ResumeLayout(false);
			this.headerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.headerSizeUpDown)).EndInit();
			this.separatorPanel.ResumeLayout(false);
			this.seriesTabPage.ResumeLayout(false);
			this.optionsGroupBox.ResumeLayout(false);
			this.createInstrumentPanel.ResumeLayout(false);
			this.nameGroupBox.ResumeLayout(false);
			this.customNamePanel.ResumeLayout(false);
			this.customNamePanel.PerformLayout();
			this.cultureGroupBox.ResumeLayout(false);
			this.culturePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The wizard may advance only when the template is completed; UpdateView calls Validate on
		/// each refresh before this is read.
		/// </summary>
		public override bool CanNext {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return settings.Template.IsCompleted;
			}
		}

		public override string Title {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return "CSV Properties";
			}
		}

		/// <summary>
		/// Runs before the page is shown. It reloads the sample lines, fits the template's columns
		/// to them, refreshes every control and reloads the saved template list. Columns must be
		/// adjusted first, because UpdateView builds one preview column per template column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void BeforeLoad()
		{
			lines.Clear();

			StreamReader streamReader = new StreamReader(settings.Files[0].FullName);
			// Stops at 50 lines, or earlier at end of file when ReadLine returns null. A file with
			// 3 lines yields 3 entries.
			for (int index = 0; index < 50; ++index) {
				string str = streamReader.ReadLine();
				if (str == null)
					break;
				lines.Add(str);
			}
			streamReader.Close();

			this.AdjustColumnCount();
			this.UpdateView();
			this.UpdateTemplateList();
		}

		/// <summary>
		/// Sets the template's column count to the widest sample line. With lines "a,b,c" and "d,e"
		/// and a comma separator, the width is 3: extra columns are dropped from the end, and
		/// missing ones are appended as new Column objects with default settings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AdjustColumnCount()
		{
			Template template = settings.Template;
			int length = 0;
			foreach (string str in lines) {
				string[] strArray = str.Split((char[])template.CSVOptions.Separator);
				if (strArray.Length > length)
					length = strArray.Length;
			}
			// Columns are removed only from the end, so the settings of the leading columns
			// survive a change of separator.
			while (template.Columns.Count > length)
				template.Columns.RemoveAt(template.Columns.Count - 1);
			while (template.Columns.Count < length)
				template.Columns.Add(new Column());
		}

		/// <summary>
		/// Copies the whole template into the controls, rebuilds the preview, and re-validates.
		/// Some steps also rewrite the template: columns not allowed for the data type, and columns
		/// made redundant by the date or symbol option, are reset to Skipped. handleEvents stays
		/// false throughout, so assignments to controls here do not reach the handlers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateView()
		{
			Template template = settings.Template;
			handleEvents = false;

			foreach (SeparatorItem separatorItem in separatorComboBox.Items) {
				if (separatorItem.Separator == template.CSVOptions.Separator) {
					separatorComboBox.SelectedItem = separatorItem;
					break;
				}
			}

			headerSizeUpDown.Value = (Decimal)template.CSVOptions.HeaderLineCount;

			foreach (CultureInfoItem cultureInfoItem in cultureComboBox.Items) {
				if (cultureInfoItem.CultureInfo.Equals(template.CSVOptions.CultureInfo)) {
					cultureComboBox.SelectedItem = cultureInfoItem;
					break;
				}
			}

			// Besides selecting the matching data type, this resets every column whose type that
			// data type does not allow, for example a Bid column after a switch to Daily.
			foreach (DataTypeItem dataTypeItem1 in dataTypeComboBox.Items) {
				if (dataTypeItem1.DataType == template.DataOptions.DataType) {
					dataTypeComboBox.SelectedItem = dataTypeItem1;
					foreach (Column column in template.Columns) {
						if (!dataTypeItem1.IsColumnAllowed(column.ColumnType)) {
							column.ColumnType = ColumnType.Skipped;
							column.ColumnFormat = "";
						}
					}
					break;
				}
			}

			barSizeUpDown.Value = template.DataOptions.BarSize;
			// Bar size only matters for bar data, and the date options do not apply to daily data,
			// so those groups are disabled otherwise.
			barSizePanel.Enabled = template.DataOptions.DataType == DataType.Bar;

			switch (template.DateOptions.DateType) {
				case DateType.Column:
					dateColumnRadioButton.Checked = true;
					datePicker.Enabled = false;
					break;
				case DateType.Manually:
					dateManuallyRadioButton.Checked = true;
					datePicker.Enabled = true;
					// With a manually entered date, no column may still provide a date, so any
					// DateTime or Date column becomes Skipped. Time columns are kept.
					this.SkipColumns(ColumnType.DateTime | ColumnType.Date);
					break;
			}

			datePicker.Value = template.DateOptions.Date;
			dateGroupBox.Enabled = template.DataOptions.DataType != DataType.Daily;

			// The symbol radio buttons do not check themselves, so all three are cleared and
			// exactly the one matching the option is set.
			symbolColumnRadioButton.Checked = symbolFileNameRadioButton.Checked = symbolManuallyRadioButton.Checked = false;
			switch (template.SymbolOptions.Option) {
				case SymbolOption.FileName:
					symbolFileNameRadioButton.Checked = true;
					cutExtensionCheckBox.Enabled = true;
					symbolTextBox.Enabled = false;
					// With FileName or Manually, the symbol does not come from a column, so any
					// Symbol column is reset.
					this.SkipColumns(ColumnType.Symbol);
					break;
				case SymbolOption.Column:
					symbolColumnRadioButton.Checked = true;
					cutExtensionCheckBox.Enabled = false;
					symbolTextBox.Enabled = false;
					break;
				case SymbolOption.Manually:
					symbolManuallyRadioButton.Checked = true;
					cutExtensionCheckBox.Enabled = false;
					symbolTextBox.Enabled = true;
					this.SkipColumns(ColumnType.Symbol);
					break;
			}
			cutExtensionCheckBox.Checked = template.SymbolOptions.CutFileExt;
			symbolTextBox.Text = template.SymbolOptions.Name;

			// With the Standard option the suffix box is disabled and shows the derived suffix.
			// Since handleEvents is false, the text is not written back to SeriesSuffix.
			switch (template.SeriesOptions.Option) {
				case SeriesNameOption.Standard:
					standardNameRadioButton.Checked = true;
					seriesSuffixTextBox.Enabled = false;

					string text = "";
					switch (template.DataOptions.DataType) {
						case DataType.Bar:
							// Bar suffix: looked-up text 11700, a dot, the enum name "Time", a
							// dot, then the bar size. With BarSize 60 it ends in ".Time.60".
							text = StringTable.StringLookup.Get(11700) + '.' + BarType.Time.ToString() + '.' + template.DataOptions.BarSize.ToString();
							break;
						case DataType.Daily:
							text = ".DAILY";
							break;
						case DataType.Trade:
							text = ".TRADE";
							break;
						case DataType.Quote:
							text = ".QUOTE";
							break;
						default:
							// Any data type other than the four listed stops the refresh here,
							// leaving handleEvents false.
							throw new ArgumentException("Invalid DataType: " + template.DataOptions.DataType.ToString());
					}

					seriesSuffixTextBox.Text = text;
					break;
				case SeriesNameOption.Custom:
					customNameRadioButton.Checked = true;
					seriesSuffixTextBox.Enabled = true;
					break;
			}

			createInstrumentCheckBox.Checked = template.OtherOptions.CreateInstrument;
			clearSeriesCheckBox.Checked = template.OtherOptions.ClearSeries;

			foreach (NamedValue securityTypeItem in securityTypeComboBox.Items) {
				if (securityTypeItem.GetValue() == template.OtherOptions.SecurityType) {
					securityTypeComboBox.SelectedItem = securityTypeItem;
					break;
				}
			}
			securityTypeComboBox.Enabled = template.OtherOptions.CreateInstrument;

			previewListView.BeginUpdate();
			previewListView.Items.Clear();

			// Trims surplus preview columns but keeps the hidden column at index 0, which is why
			// the limit is one more than the template's column count.
			while (previewListView.Columns.Count > template.Columns.Count + 1)
				previewListView.Columns.RemoveAt(previewListView.Columns.Count - 1);
			
			// Header text is the column type name, plus the format in parentheses when one is set,
			// e.g. "Date (yyyyMMdd)"-style. Missing headers are added 100 pixels wide.
			for (int index = 0; index < template.Columns.Count; ++index) {
				string str = Column.ToString(template.Columns[index].ColumnType);
				if (template.Columns[index].ColumnFormat != "")
					str = str + " (" + template.Columns[index].ColumnFormat + ")";
				if (previewListView.Columns.Count <= index + 1)
					previewListView.Columns.Add("", 100, HorizontalAlignment.Center);
				previewListView.Columns[index + 1].Text = str;
			}
			
			// Each sample line is split again with the current separator. The empty item text
			// fills the hidden column, and the fields go into sub-items.
			foreach (string str in lines) {
				string[] strArray = str.Split((char[])template.CSVOptions.Separator);
				ListViewItem listViewItem = new ListViewItem("");
				listViewItem.UseItemStyleForSubItems = true;
				// Items.Count is the number of rows already added, so the first HeaderLineCount
				// rows are painted red. With a count of 2, rows 0 and 1 are red.
				if (previewListView.Items.Count < template.CSVOptions.HeaderLineCount)
					listViewItem.BackColor = Color.Red;
				foreach (string text in strArray)
					listViewItem.SubItems.Add(text);
				previewListView.Items.Add(listViewItem);
			}
			previewListView.EndUpdate();

			// Validate runs before IsCompleted is read, so the status text and icon reflect this
			// refresh. Image 1 marks a completed template and image 0 an incomplete one.
			template.Validate();
			if (template.IsCompleted) {
				statusLabel.Text = "Template is completed";
				statusImageLabel.ImageIndex = 1;
			}
			else {
				statusLabel.Text = "Template is not completed";
				statusImageLabel.ImageIndex = 0;
			}

			EmitButtonEnabledChanged();

			handleEvents = true;
		}

		/// <summary>
		/// Resets to Skipped, with an empty format, every column whose type overlaps the mask,
		/// meaning the bitwise AND is greater than Skipped. The mask may combine types, as in
		/// DateTime | Date. Callers use it so a field type ends up on at most one column.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SkipColumns(ColumnType columnType)
		{
			foreach (Column column in settings.Template.Columns) {
				if ((column.ColumnType & columnType) > ColumnType.Skipped) {
					column.ColumnType = ColumnType.Skipped;
					column.ColumnFormat = "";
				}
			}
		}

		/// <summary>
		/// Opens the error list only for an incomplete template. It shows the messages returned by
		/// a fresh Validate, and the form is disposed after the modal dialog closes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowTemplateErrors()
		{
			if (settings.Template.IsCompleted)
				return;
			
			TemplateErrorForm templateErrorForm = new TemplateErrorForm();
			templateErrorForm.SetErrors(settings.Template.Validate());
			templateErrorForm.ShowDialog();
			templateErrorForm.Dispose();
		}

		/// <summary>
		/// Reloads the bottom combo from template.ini. A missing or unreadable file leaves it
		/// empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateTemplateList()
		{
			templateComboBox.BeginUpdate();
			templateComboBox.Items.Clear();

			foreach (Template template in LoadTemplates())
				templateComboBox.Items.Add(template);
			
			templateComboBox.EndUpdate();
		}

		/// <summary>
		/// Reads the saved templates from template.ini in the installation's ini directory. A
		/// missing file yields an empty collection. A file that fails to load or parse shows an
		/// error box, is traced at error level when enabled, and also yields an empty collection,
		/// so callers never get null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TemplateCollection LoadTemplates()
		{
			string path = Framework.Installation.IniDir.FullName + "/template.ini";
			if (System.IO.File.Exists(path)) {
				try {
					TemplateXmlDocument templateXmlDocument = new TemplateXmlDocument();
                    templateXmlDocument.Load(Framework.Installation.IniDir.FullName + "/template.ini");
					return templateXmlDocument.ReadTemplates();
				}
				catch (Exception e) {
					MessageBox.Show("Template file is wrong!" + Environment.NewLine + Environment.NewLine + "Use 'File' -> 'New Template' to recreate the file", "Error !", MessageBoxButtons.OK, MessageBoxIcon.Hand);

					if (Trace.IsLevelEnabled(TraceLevel.Error))
						Trace.WriteLine(e.ToString());
					return new TemplateCollection();
				}
			}
			return new TemplateCollection();
		}

		/// <summary>
		/// Remembers which preview column was clicked before showing the menu, so the item handlers
		/// know the target column. The screen cursor position is converted to this page's
		/// coordinates.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void previewListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			columnContextMenu.Column = e.Column;
			columnContextMenu.Show(this, PointToClient(Cursor.Position));
		}

		/// <summary>
		/// Shows only the top-level entries that make sense now. An entry needs a type allowed by
		/// the selected data type. Date and DateTime are hidden while the date is entered manually.
		/// Symbol is hidden unless the symbol comes from a column. Submenu entries are not touched.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void columnContextMenu_Popup(object sender, EventArgs e)
		{
			DataTypeItem item = dataTypeComboBox.SelectedItem as DataTypeItem;

			foreach (System.Windows.Forms.MenuItem menuItem in columnContextMenu.MenuItems) {
				ColumnMenuItem columnMenuItem = menuItem as ColumnMenuItem;
				if (columnMenuItem != null) {
					columnMenuItem.Visible = item.IsColumnAllowed(columnMenuItem.ColumnType);
					if (dateManuallyRadioButton.Checked) {
						if (columnMenuItem.ColumnType == ColumnType.Date || columnMenuItem.ColumnType == ColumnType.DateTime)
							columnMenuItem.Visible = false;
					}
					if (!symbolColumnRadioButton.Checked && columnMenuItem.ColumnType == ColumnType.Symbol)
						columnMenuItem.Visible = false;
				}
			}

		}

		/// <summary>
		/// Assigns the chosen type and preset format to the clicked column. Any other column with
		/// that type is reset first, so a type such as Close lands on one column only; Skipped may
		/// repeat. DateTime then excludes Date and Time columns, and Date or Time excludes
		/// DateTime, so date and time come either combined or split, never both.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void columnMenuItem_Click(object sender, EventArgs e)
		{
			ColumnMenuItem columnMenuItem = sender as ColumnMenuItem;
			Column column = settings.Template.Columns[columnContextMenu.Column - 1];
			if (columnMenuItem.ColumnType != ColumnType.Skipped)
				SkipColumns(columnMenuItem.ColumnType);
			column.ColumnType = columnMenuItem.ColumnType;
			column.ColumnFormat = columnMenuItem.ColumnFormat;
			switch (columnMenuItem.ColumnType) {
				case ColumnType.DateTime:
					SkipColumns(ColumnType.Date | ColumnType.Time);
					break;
				case ColumnType.Date:
				case ColumnType.Time:
					SkipColumns(ColumnType.DateTime);
					break;
			}
			UpdateView();
		}

		/// <summary>
		/// Same assignment as a preset format, but the format comes from a dialog pre-filled with
		/// the column's current format. The type comes from the submenu's parent entry, and nothing
		/// changes if the dialog is cancelled.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void customFormatMenuItem_Click(object sender, EventArgs e)
		{
			Column column = settings.Template.Columns[columnContextMenu.Column - 1];
			CustomFormatDialog customFormatDialog = new CustomFormatDialog();
			customFormatDialog.Format = column.ColumnFormat;
			if (customFormatDialog.ShowDialog() == DialogResult.OK) {
				ColumnMenuItem columnMenuItem = (sender as System.Windows.Forms.MenuItem).Parent as ColumnMenuItem;
				if (columnMenuItem.ColumnType != ColumnType.Skipped)
					SkipColumns(columnMenuItem.ColumnType);
				column.ColumnType = columnMenuItem.ColumnType;
				column.ColumnFormat = customFormatDialog.Format;
				switch (columnMenuItem.ColumnType) {
					case ColumnType.DateTime:
						SkipColumns(ColumnType.Date | ColumnType.Time);
						break;
					case ColumnType.Date:
					case ColumnType.Time:
						SkipColumns(ColumnType.DateTime);
						break;
				}
				UpdateView();
			}
			customFormatDialog.Dispose();
		}

		/// <summary>
		/// A new separator changes how many fields each line splits into, so the column count is
		/// refitted before the refresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void separatorComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (handleEvents) {
				settings.Template.CSVOptions.Separator = (separatorComboBox.SelectedItem as SeparatorItem).Separator;
				this.AdjustColumnCount();
				this.UpdateView();
			}
		}

		/// <summary>
		/// Only the red header highlighting in the preview depends on this value, and it is redrawn
		/// by the refresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void headerSizeUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (handleEvents) {
				settings.Template.CSVOptions.HeaderLineCount = (int)headerSizeUpDown.Value;
				this.UpdateView();
			}
		}

		/// <summary>
		/// Culture affects no other control, so the value is stored without a refresh.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cultureComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (handleEvents)
				settings.Template.CSVOptions.CultureInfo = (cultureComboBox.SelectedItem as CultureInfoItem).CultureInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dataTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (handleEvents) {
				Template template = settings.Template;
				DataTypeItem dataTypeItem = dataTypeComboBox.SelectedItem as DataTypeItem;
				template.DataOptions.DataType = dataTypeItem.DataType;
				// Daily data always takes its date from a column, since the date group is disabled
				// for that type.
				if (dataTypeItem.DataType == DataType.Daily)
					template.DateOptions.DateType = DateType.Column;
				UpdateView();
			}
		}

		/// <summary>
		/// The refresh updates the standard series suffix, which includes the bar size.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void barSizeUpDown_ValueChanged(object sender, EventArgs e)
		{
			if (handleEvents) {
				settings.Template.DataOptions.BarSize = (int)barSizeUpDown.Value;
				UpdateView();
			}
		}

		/// <summary>
		/// CheckedChanged fires for the button losing its check as well, so only the newly checked
		/// button updates the template.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dateColumnRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents || !dateColumnRadioButton.Checked)
				return;

			settings.Template.DateOptions.DateType = DateType.Column;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void dateManuallyRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents || !dateManuallyRadioButton.Checked)
				return;

			settings.Template.DateOptions.DateType = DateType.Manually;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void datePicker_ValueChanged(object sender, EventArgs e)
		{
			// Only the date part is stored; the time of day from the picker is dropped.
			if (!handleEvents)
				return;

			settings.Template.DateOptions.Date = datePicker.Value.Date;
		}

		/// <summary>
		/// With AutoCheck off, a click does not change Checked, so Checked still shows the old
		/// state. Clicking the selected option does nothing. Otherwise the option is set and
		/// UpdateView checks the matching button. Click comes only from the user, so handleEvents
		/// is not consulted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void symbolRadioButton_Click(object sender, EventArgs e)
		{
			if ((sender as RadioButton).Checked)
				return;

			SymbolOption symbolOption = SymbolOption.Column;
			if (sender == symbolColumnRadioButton)
				symbolOption = SymbolOption.Column;
			if (sender == symbolFileNameRadioButton)
				symbolOption = SymbolOption.FileName;
			if (sender == symbolManuallyRadioButton)
				symbolOption = SymbolOption.Manually;

			settings.Template.SymbolOptions.Option = symbolOption;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void cutExtensionCheckBox_CheckStateChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			settings.Template.SymbolOptions.CutFileExt = cutExtensionCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void symbolTextBox_TextChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			// Surrounding spaces are trimmed, so " IBM " is stored as "IBM".
			settings.Template.SymbolOptions.Name = symbolTextBox.Text.Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void standardNameRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents || !standardNameRadioButton.Checked)
				return;

			settings.Template.SeriesOptions.Option = SeriesNameOption.Standard;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void customNameRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents || !customNameRadioButton.Checked)
				return;

			settings.Template.SeriesOptions.Option = SeriesNameOption.Custom;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void seriesSuffixTextBox_TextChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			// Written only when the user types in Custom mode; the text that Standard mode shows
			// is set while handleEvents is off.
			settings.Template.SeriesOptions.SeriesSuffix = seriesSuffixTextBox.Text.Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void createInstrumentCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			// The refresh enables the security type list only when instruments are to be created.
			settings.Template.OtherOptions.CreateInstrument = createInstrumentCheckBox.Checked;
			UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void securityTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			// Stores the value taken from the FIXSecurityType field, not the name shown in the
			// list.
			settings.Template.OtherOptions.SecurityType = (securityTypeComboBox.SelectedItem as NamedValue).GetValue();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void clearSeriesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (!handleEvents)
				return;

			settings.Template.OtherOptions.ClearSeries = clearSeriesCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void statusLabel_Click(object sender, EventArgs e)
		{
			ShowTemplateErrors();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void statusImageLabel_Click(object sender, EventArgs e)
		{
			ShowTemplateErrors();
		}

		/// <summary>
		/// Re-reads the saved templates, so the dialog can list the existing names. The current
		/// template is stored under the chosen name, replacing any template with the same name. The
		/// whole collection is written back to template.ini and the combo is reloaded. Cancelling
		/// changes nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void saveButton_Click(object sender, EventArgs e)
		{
			TemplateCollection templates = LoadTemplates();
			SaveTemplateDialog saveTemplateDialog = new SaveTemplateDialog();
			saveTemplateDialog.SetNames(templates.Names);

			if (saveTemplateDialog.ShowDialog(this) == DialogResult.OK) {
				Template template = settings.Template;
				template.Name = saveTemplateDialog.TemplateName;
				templates[template.Name] = template;
				TemplateXmlDocument templateXmlDocument = new TemplateXmlDocument();
				templateXmlDocument.WriteTemplates(templates);
				templateXmlDocument.Save(Framework.Installation.IniDir.FullName + "/template.ini");
				this.UpdateTemplateList();
			}
			saveTemplateDialog.Dispose();
		}

		/// <summary>
		/// Makes the selected saved template the one this page edits. It may have been built for a
		/// different file, so its columns are refitted to the current sample lines before the
		/// refresh. Nothing happens when no template is selected.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void loadButton_Click(object sender, EventArgs e)
		{
			Template template = templateComboBox.SelectedItem as Template;
			if (template == null)
				return;
			settings.Template = template;
			this.AdjustColumnCount();
			this.UpdateView();
			this.UpdateTemplateList();
		}
	}
}
