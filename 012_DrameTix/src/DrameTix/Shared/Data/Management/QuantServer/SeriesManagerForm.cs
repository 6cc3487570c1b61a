/*
 * A Windows Forms window for browsing and editing the series held in the data file of the current
 * data server. The constructor gets that file from DataManager.Server, builds a two-level tree of
 * one server node over one file node, and shows the list in details view. Selecting a tree node
 * calls UpdateListView, which rebuilds the list's columns, rows and context menu for that node
 * kind, and the property grid follows the selection. Menu handlers act on the shared dataFile
 * field, either directly for adding, renaming, clearing or deleting series, or through modal
 * dialogs for defragmenting, reindexing, making bars, exporting and registered types. Many
 * handlers then rebuild the list so it shows the change. Popup handlers enable menu entries
 * according to how many list rows are selected.
 */
using DrameTix.File;
using DrameTix.Instruments;
using DrameTix.Shared.Controls;
using DrameTix.Shared.Data.Export.CSV;
using StringTable;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DrameTix.Shared.Data.Management.QuantServer
{
	public class SeriesManagerForm : Form
	{
		/// <summary>
		/// The file whose series the form shows and edits. It is set once in the constructor and
		/// read by every action helper below.
		/// </summary>
		private DataFile dataFile;

		private MainMenu mainMenu;

		private MenuItem menuFile;

		private MenuItem menuFileExit;

		private MenuItem menuView;

		private MenuItem menuViewLargeIcons;

		private MenuItem menuViewSmallIcons;

		private MenuItem menuViewList;

		private MenuItem menuViewDetails;

		private StatusBar statusBar;

		private TabControl tabControlServer;

		private TabPage tabPageFile;

		private Splitter splitterMain;

		private TabPage tabPageItems;

		private PropertyGrid propertyGrid;

		private Splitter splitterTree;

		private TreeView treeView;

		private StatusBarPanel statusBarPanelInfo;

		private StatusBarPanel statusBarPanelTask;

		private ImageList imageListTree;

		private ImageList imageListLarge;

		private ListView listView;

		private IContainer components;

		private TabControl tabControlContent;

		private ContextMenu ctxSeries;

		private ImageMenuItem ctxSeries_Separator1;

		private ImageMenuItem ctxSeries_NewSeries;

		private ImageMenuItem ctxSeries_Delete;

		private ImageMenuItem ctxFile_Separator4;

		private ImageMenuItem ctxSeries_View;

		private ImageMenuItem ctxSeries_Separator6;

		private ImageMenuItem ctxSeries_Separator2;

		private ImageMenuItem ctxSeries_Clear;

		private ImageMenuItem ctxSeries_Separator5;

		private ImageMenuItem ctxSeries_Reindex;

		private ImageMenuItem ctxSeries_MakeBars;

		private ContextMenu ctxFile;

		private ImageMenuItem ctxFile_NewSeries;

		private ImageMenuItem ctxFile_Defragment;

		private ImageMenuItem ctxFile_Reindex;

		private ImageMenuItem ctxFile_RegisteredTypes;

		private ImageMenuItem ctxFile_Separator1;

		private ImageMenuItem ctxFile_Flush;

		private ImageMenuItem ctxFile_Separator3;

		private ImageMenuItem ctxFile_Separator2;

		private ImageMenuItem ctxFile_Export;

		private ImageMenuItem ctxSeries_Separator4;

		private ImageMenuItem ctxSeries_Rename;

		private ImageMenuItem ctxSeries_Separator3;

		private ImageMenuItem ctxSeries_Export;

		private ContextMenu ctxFileNode;

		private ImageMenuItem ctxFileNode_NewSeries;

		private ImageMenuItem ctxFileNode_Separator1;

		private ImageMenuItem ctxFileNode_Defragment;

		private ImageMenuItem ctxFileNode_Reindex;

		private ImageMenuItem ctxFileNode_Separator2;

		private ImageMenuItem ctxFileNode_Export;

		private ImageMenuItem ctxFileNode_Separator3;

		private ImageMenuItem ctxFileNode_Flush;

		private ImageMenuItem ctxFileNode_Separator4;

		private ImageMenuItem ctxFileNode_RegisteredTypes;

		private ImageList imageListMenu;

		/// <summary>
		/// InitializeComponent must run first, because SetView and InitTree both touch controls
		/// that it creates.
		/// </summary>
		public SeriesManagerForm()
		{
			InitializeComponent();
			// The as-cast yields null when the server is not a FileDataServer, and the File access
			// then throws, so the form can only be opened over a file-based server.
			this.dataFile = (DrameTix.Instruments.DataManager.Server as FileDataServer).File;
			this.SetView(System.Windows.Forms.View.Details);
			this.InitTree();
		}

		/// <summary>
		/// The components container owns the main menu and the three image lists. It is released
		/// only on an explicit dispose, not from the finalizer path.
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
		/// Builds the layout: server tabs with the tree above a property grid on the left, and a
		/// list view on the right. It also builds three context menus. ctxFile is used on the list
		/// when the server node is selected, ctxSeries when the file node is selected, and
		/// ctxFileNode sits on the tree's file node. Status bar panel 0 is the info panel that
		/// handlers borrow for progress text.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(DrameTix.Shared.Data.Management.QuantServer.SeriesManagerForm));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuFileExit = new System.Windows.Forms.MenuItem();
			this.menuView = new System.Windows.Forms.MenuItem();
			this.menuViewLargeIcons = new System.Windows.Forms.MenuItem();
			this.menuViewSmallIcons = new System.Windows.Forms.MenuItem();
			this.menuViewList = new System.Windows.Forms.MenuItem();
			this.menuViewDetails = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanelInfo = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanelTask = new System.Windows.Forms.StatusBarPanel();
			this.tabControlServer = new System.Windows.Forms.TabControl();
			this.tabPageFile = new System.Windows.Forms.TabPage();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.splitterTree = new System.Windows.Forms.Splitter();
			this.propertyGrid = new System.Windows.Forms.PropertyGrid();
			this.splitterMain = new System.Windows.Forms.Splitter();
			this.tabControlContent = new System.Windows.Forms.TabControl();
			this.tabPageItems = new System.Windows.Forms.TabPage();
			this.listView = new System.Windows.Forms.ListView();
			this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
			this.ctxFile = new System.Windows.Forms.ContextMenu();
			this.ctxFile_NewSeries = new DrameTix.Shared.Controls.ImageMenuItem();
			this.imageListMenu = new System.Windows.Forms.ImageList(this.components);
			this.ctxFile_Separator1 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Defragment = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Reindex = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Separator2 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Export = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Separator3 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Flush = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_Separator4 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFile_RegisteredTypes = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries = new System.Windows.Forms.ContextMenu();
			this.ctxSeries_NewSeries = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator1 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_View = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator2 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Reindex = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_MakeBars = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator3 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Export = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator4 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Rename = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator5 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Clear = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Separator6 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxSeries_Delete = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode = new System.Windows.Forms.ContextMenu();
			this.ctxFileNode_NewSeries = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Separator1 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Defragment = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Reindex = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Separator2 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Export = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Separator3 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Flush = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_Separator4 = new DrameTix.Shared.Controls.ImageMenuItem();
			this.ctxFileNode_RegisteredTypes = new DrameTix.Shared.Controls.ImageMenuItem();
			((System.ComponentModel.ISupportInitialize)this.statusBarPanelInfo).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.statusBarPanelTask).BeginInit();
			this.tabControlServer.SuspendLayout();
			this.tabPageFile.SuspendLayout();
			this.tabControlContent.SuspendLayout();
			this.tabPageItems.SuspendLayout();
			base.SuspendLayout();
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[2]
			{
				this.menuFile,
				this.menuView
			});
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[1]
			{
				this.menuFileExit
			});
			this.menuFile.Text = StringLookup.Get(14048);
			this.menuFileExit.Index = 0;
			this.menuFileExit.Text = StringLookup.Get(26012);
			this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
			this.menuView.Index = 1;
			this.menuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[4]
			{
				this.menuViewLargeIcons,
				this.menuViewSmallIcons,
				this.menuViewList,
				this.menuViewDetails
			});
			this.menuView.Text = StringLookup.Get(25404);
			this.menuViewLargeIcons.Index = 0;
			this.menuViewLargeIcons.RadioCheck = true;
			this.menuViewLargeIcons.Text = StringLookup.Get(25416);
			this.menuViewLargeIcons.Click += new System.EventHandler(this.menuViewLargeIcons_Click);
			this.menuViewSmallIcons.Index = 1;
			this.menuViewSmallIcons.RadioCheck = true;
			this.menuViewSmallIcons.Text = StringLookup.Get(25442);
			this.menuViewSmallIcons.Click += new System.EventHandler(this.menuViewSmallIcons_Click);
			this.menuViewList.Index = 2;
			this.menuViewList.RadioCheck = true;
			this.menuViewList.Text = StringLookup.Get(25468);
			this.menuViewList.Click += new System.EventHandler(this.menuViewList_Click);
			this.menuViewDetails.Index = 3;
			this.menuViewDetails.RadioCheck = true;
			this.menuViewDetails.Text = StringLookup.Get(25480);
			this.menuViewDetails.Click += new System.EventHandler(this.menuViewDetails_Click);
			this.statusBar.Location = new System.Drawing.Point(0, 533);
			this.statusBar.Name = StringLookup.Get(26024);
			this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[2]
			{
				this.statusBarPanelInfo,
				this.statusBarPanelTask
			});
			this.statusBar.ShowPanels = true;
			this.statusBar.Size = new System.Drawing.Size(928, 20);
			this.statusBar.TabIndex = 0;
			this.statusBar.Text = StringLookup.Get(26046);
			this.statusBarPanelInfo.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanelInfo.Name = StringLookup.Get(26070);
			this.statusBarPanelInfo.Text = StringLookup.Get(26104);
			this.statusBarPanelInfo.Width = 811;
			this.statusBarPanelTask.Name = StringLookup.Get(26118);
			this.tabControlServer.Controls.Add(this.tabPageFile);
			this.tabControlServer.Dock = System.Windows.Forms.DockStyle.Left;
			this.tabControlServer.Location = new System.Drawing.Point(0, 0);
			this.tabControlServer.Name = StringLookup.Get(16176);
			this.tabControlServer.SelectedIndex = 0;
			this.tabControlServer.Size = new System.Drawing.Size(248, 533);
			this.tabControlServer.TabIndex = 1;
			this.tabPageFile.Controls.Add(this.treeView);
			this.tabPageFile.Controls.Add(this.splitterTree);
			this.tabPageFile.Controls.Add(this.propertyGrid);
			this.tabPageFile.Location = new System.Drawing.Point(4, 22);
			this.tabPageFile.Name = StringLookup.Get(572);
			this.tabPageFile.Size = new System.Drawing.Size(240, 507);
			this.tabPageFile.TabIndex = 0;
			this.tabPageFile.Text = StringLookup.Get(14048);
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.HideSelection = false;
			this.treeView.ImageIndex = 0;
			this.treeView.ImageList = this.imageListTree;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = StringLookup.Get(26152);
			this.treeView.SelectedImageIndex = 0;
			this.treeView.Size = new System.Drawing.Size(240, 280);
			this.treeView.TabIndex = 2;
			this.treeView.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterCollapse);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			this.treeView.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterExpand);
			this.imageListTree.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringLookup.Get(26170));
			this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTree.Images.SetKeyName(0, "");
			this.imageListTree.Images.SetKeyName(1, "");
			this.imageListTree.Images.SetKeyName(2, "");
			this.imageListTree.Images.SetKeyName(3, "");
			this.splitterTree.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitterTree.Location = new System.Drawing.Point(0, 280);
			this.splitterTree.MinExtra = 100;
			this.splitterTree.MinSize = 100;
			this.splitterTree.Name = StringLookup.Get(362);
			this.splitterTree.Size = new System.Drawing.Size(240, 3);
			this.splitterTree.TabIndex = 1;
			this.splitterTree.TabStop = false;
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.propertyGrid.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid.Location = new System.Drawing.Point(0, 283);
			this.propertyGrid.Name = StringLookup.Get(26218);
			this.propertyGrid.Size = new System.Drawing.Size(240, 224);
			this.propertyGrid.TabIndex = 0;
			this.splitterMain.Location = new System.Drawing.Point(248, 0);
			this.splitterMain.MinExtra = 100;
			this.splitterMain.MinSize = 100;
			this.splitterMain.Name = StringLookup.Get(258);
			this.splitterMain.Size = new System.Drawing.Size(3, 533);
			this.splitterMain.TabIndex = 2;
			this.splitterMain.TabStop = false;
			this.tabControlContent.Controls.Add(this.tabPageItems);
			this.tabControlContent.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlContent.Location = new System.Drawing.Point(251, 0);
			this.tabControlContent.Name = StringLookup.Get(26248);
			this.tabControlContent.SelectedIndex = 0;
			this.tabControlContent.Size = new System.Drawing.Size(677, 533);
			this.tabControlContent.TabIndex = 3;
			this.tabPageItems.Controls.Add(this.listView);
			this.tabPageItems.Location = new System.Drawing.Point(4, 22);
			this.tabPageItems.Name = StringLookup.Get(1052);
			this.tabPageItems.Size = new System.Drawing.Size(669, 507);
			this.tabPageItems.TabIndex = 0;
			this.tabPageItems.Text = StringLookup.Get(26272);
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.HideSelection = false;
			this.listView.LargeImageList = this.imageListLarge;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = StringLookup.Get(26290);
			this.listView.Size = new System.Drawing.Size(669, 507);
			this.listView.SmallImageList = this.imageListTree;
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
			this.listView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDown);
			this.listView.Click += new System.EventHandler(this.listView_Click);
			this.imageListLarge.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringLookup.Get(26314));
			this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListLarge.Images.SetKeyName(0, "");
			this.imageListLarge.Images.SetKeyName(1, "");
			this.imageListLarge.Images.SetKeyName(2, "");
			this.imageListLarge.Images.SetKeyName(3, "");
			this.ctxFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[10]
			{
				this.ctxFile_NewSeries,
				this.ctxFile_Separator1,
				this.ctxFile_Defragment,
				this.ctxFile_Reindex,
				this.ctxFile_Separator2,
				this.ctxFile_Export,
				this.ctxFile_Separator3,
				this.ctxFile_Flush,
				this.ctxFile_Separator4,
				this.ctxFile_RegisteredTypes
			});
			this.ctxFile.Popup += new System.EventHandler(this.ctxFile_Popup);
			this.ctxFile_NewSeries.ImageIndex = 0;
			this.ctxFile_NewSeries.ImageList = this.imageListMenu;
			this.ctxFile_NewSeries.Index = 0;
			this.ctxFile_NewSeries.OwnerDraw = true;
			this.ctxFile_NewSeries.Text = StringLookup.Get(26362);
			this.ctxFile_NewSeries.Click += new System.EventHandler(this.ctxFile_NewSeries_Click);
			this.imageListMenu.ImageStream = (System.Windows.Forms.ImageListStreamer)componentResourceManager.GetObject(StringLookup.Get(792));
			this.imageListMenu.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMenu.Images.SetKeyName(0, "");
			this.imageListMenu.Images.SetKeyName(1, "");
			this.imageListMenu.Images.SetKeyName(2, "");
			this.imageListMenu.Images.SetKeyName(3, StringLookup.Get(26394));
			this.ctxFile_Separator1.ImageList = null;
			this.ctxFile_Separator1.Index = 1;
			this.ctxFile_Separator1.OwnerDraw = true;
			this.ctxFile_Separator1.Text = StringLookup.Get(3506);
			this.ctxFile_Defragment.ImageList = null;
			this.ctxFile_Defragment.Index = 2;
			this.ctxFile_Defragment.OwnerDraw = true;
			this.ctxFile_Defragment.Text = StringLookup.Get(26412);
			this.ctxFile_Defragment.Click += new System.EventHandler(this.ctxFile_Defragment_Click);
			this.ctxFile_Reindex.ImageList = null;
			this.ctxFile_Reindex.Index = 3;
			this.ctxFile_Reindex.OwnerDraw = true;
			this.ctxFile_Reindex.Text = StringLookup.Get(26442);
			this.ctxFile_Reindex.Click += new System.EventHandler(this.ctxFile_Reindex_Click);
			this.ctxFile_Separator2.ImageList = null;
			this.ctxFile_Separator2.Index = 4;
			this.ctxFile_Separator2.OwnerDraw = true;
			this.ctxFile_Separator2.Text = StringLookup.Get(3506);
			this.ctxFile_Export.ImageIndex = 3;
			this.ctxFile_Export.ImageList = this.imageListMenu;
			this.ctxFile_Export.Index = 5;
			this.ctxFile_Export.OwnerDraw = true;
			this.ctxFile_Export.Text = StringLookup.Get(26480);
			this.ctxFile_Export.Click += new System.EventHandler(this.ctxFile_Export_Click);
			this.ctxFile_Separator3.ImageList = null;
			this.ctxFile_Separator3.Index = 6;
			this.ctxFile_Separator3.OwnerDraw = true;
			this.ctxFile_Separator3.Text = StringLookup.Get(3506);
			this.ctxFile_Flush.ImageList = null;
			this.ctxFile_Flush.Index = 7;
			this.ctxFile_Flush.OwnerDraw = true;
			this.ctxFile_Flush.Text = StringLookup.Get(26516);
			this.ctxFile_Flush.Click += new System.EventHandler(this.ctxFile_Flush_Click);
			this.ctxFile_Separator4.ImageList = null;
			this.ctxFile_Separator4.Index = 8;
			this.ctxFile_Separator4.OwnerDraw = true;
			this.ctxFile_Separator4.Text = StringLookup.Get(3506);
			this.ctxFile_RegisteredTypes.ImageIndex = 1;
			this.ctxFile_RegisteredTypes.ImageList = this.imageListMenu;
			this.ctxFile_RegisteredTypes.Index = 9;
			this.ctxFile_RegisteredTypes.OwnerDraw = true;
			this.ctxFile_RegisteredTypes.Text = StringLookup.Get(26546);
			this.ctxFile_RegisteredTypes.Click += new System.EventHandler(this.ctxFile_RegisteredTypes_Click);
			this.ctxSeries.MenuItems.AddRange(new System.Windows.Forms.MenuItem[14]
			{
				this.ctxSeries_NewSeries,
				this.ctxSeries_Separator1,
				this.ctxSeries_View,
				this.ctxSeries_Separator2,
				this.ctxSeries_Reindex,
				this.ctxSeries_MakeBars,
				this.ctxSeries_Separator3,
				this.ctxSeries_Export,
				this.ctxSeries_Separator4,
				this.ctxSeries_Rename,
				this.ctxSeries_Separator5,
				this.ctxSeries_Clear,
				this.ctxSeries_Separator6,
				this.ctxSeries_Delete
			});
			this.ctxSeries.Popup += new System.EventHandler(this.ctxSeries_Popup);
			this.ctxSeries_NewSeries.ImageIndex = 0;
			this.ctxSeries_NewSeries.ImageList = this.imageListMenu;
			this.ctxSeries_NewSeries.Index = 0;
			this.ctxSeries_NewSeries.OwnerDraw = true;
			this.ctxSeries_NewSeries.Text = StringLookup.Get(26362);
			this.ctxSeries_NewSeries.Click += new System.EventHandler(this.ctxSeries_NewSeries_Click);
			this.ctxSeries_Separator1.ImageList = null;
			this.ctxSeries_Separator1.Index = 1;
			this.ctxSeries_Separator1.OwnerDraw = true;
			this.ctxSeries_Separator1.Text = StringLookup.Get(3506);
			this.ctxSeries_View.ImageList = null;
			this.ctxSeries_View.Index = 2;
			this.ctxSeries_View.OwnerDraw = true;
			this.ctxSeries_View.Text = StringLookup.Get(26590);
			this.ctxSeries_View.Click += new System.EventHandler(this.ctxSeries_View_Click);
			this.ctxSeries_Separator2.ImageList = null;
			this.ctxSeries_Separator2.Index = 3;
			this.ctxSeries_Separator2.OwnerDraw = true;
			this.ctxSeries_Separator2.Text = StringLookup.Get(3506);
			this.ctxSeries_Reindex.ImageList = null;
			this.ctxSeries_Reindex.Index = 4;
			this.ctxSeries_Reindex.OwnerDraw = true;
			this.ctxSeries_Reindex.Text = StringLookup.Get(26618);
			this.ctxSeries_Reindex.Click += new System.EventHandler(this.ctxSeries_Reindex_Click);
			this.ctxSeries_MakeBars.ImageList = null;
			this.ctxSeries_MakeBars.Index = 5;
			this.ctxSeries_MakeBars.OwnerDraw = true;
			this.ctxSeries_MakeBars.Text = StringLookup.Get(26650);
			this.ctxSeries_MakeBars.Click += new System.EventHandler(this.ctxSeries_MakeBars_Click);
			this.ctxSeries_Separator3.ImageList = null;
			this.ctxSeries_Separator3.Index = 6;
			this.ctxSeries_Separator3.OwnerDraw = true;
			this.ctxSeries_Separator3.Text = StringLookup.Get(3506);
			this.ctxSeries_Export.ImageIndex = 3;
			this.ctxSeries_Export.ImageList = this.imageListMenu;
			this.ctxSeries_Export.Index = 7;
			this.ctxSeries_Export.OwnerDraw = true;
			this.ctxSeries_Export.Text = StringLookup.Get(26480);
			this.ctxSeries_Export.Click += new System.EventHandler(this.ctxSeries_Export_Click);
			this.ctxSeries_Separator4.ImageList = null;
			this.ctxSeries_Separator4.Index = 8;
			this.ctxSeries_Separator4.OwnerDraw = true;
			this.ctxSeries_Separator4.Text = StringLookup.Get(3506);
			this.ctxSeries_Rename.ImageList = null;
			this.ctxSeries_Rename.Index = 9;
			this.ctxSeries_Rename.OwnerDraw = true;
			this.ctxSeries_Rename.Text = StringLookup.Get(26672);
			this.ctxSeries_Rename.Click += new System.EventHandler(this.ctxSeries_Rename_Click);
			this.ctxSeries_Separator5.ImageList = null;
			this.ctxSeries_Separator5.Index = 10;
			this.ctxSeries_Separator5.OwnerDraw = true;
			this.ctxSeries_Separator5.Text = StringLookup.Get(3506);
			this.ctxSeries_Clear.ImageList = null;
			this.ctxSeries_Clear.Index = 11;
			this.ctxSeries_Clear.OwnerDraw = true;
			this.ctxSeries_Clear.Text = StringLookup.Get(26688);
			this.ctxSeries_Clear.Click += new System.EventHandler(this.ctxSeries_Clear_Click);
			this.ctxSeries_Separator6.ImageList = null;
			this.ctxSeries_Separator6.Index = 12;
			this.ctxSeries_Separator6.OwnerDraw = true;
			this.ctxSeries_Separator6.Text = StringLookup.Get(3506);
			this.ctxSeries_Delete.ImageIndex = 2;
			this.ctxSeries_Delete.ImageList = this.imageListMenu;
			this.ctxSeries_Delete.Index = 13;
			this.ctxSeries_Delete.OwnerDraw = true;
			this.ctxSeries_Delete.Text = StringLookup.Get(26702);
			this.ctxSeries_Delete.Click += new System.EventHandler(this.ctxSeries_Delete_Click);
			this.ctxFileNode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[10]
			{
				this.ctxFileNode_NewSeries,
				this.ctxFileNode_Separator1,
				this.ctxFileNode_Defragment,
				this.ctxFileNode_Reindex,
				this.ctxFileNode_Separator2,
				this.ctxFileNode_Export,
				this.ctxFileNode_Separator3,
				this.ctxFileNode_Flush,
				this.ctxFileNode_Separator4,
				this.ctxFileNode_RegisteredTypes
			});
			this.ctxFileNode_NewSeries.ImageIndex = 0;
			this.ctxFileNode_NewSeries.ImageList = this.imageListMenu;
			this.ctxFileNode_NewSeries.Index = 0;
			this.ctxFileNode_NewSeries.OwnerDraw = true;
			this.ctxFileNode_NewSeries.Text = StringLookup.Get(26362);
			this.ctxFileNode_NewSeries.Click += new System.EventHandler(this.ctxFileNode_NewSeries_Click);
			this.ctxFileNode_Separator1.ImageList = null;
			this.ctxFileNode_Separator1.Index = 1;
			this.ctxFileNode_Separator1.OwnerDraw = true;
			this.ctxFileNode_Separator1.Text = StringLookup.Get(3506);
			this.ctxFileNode_Defragment.ImageList = null;
			this.ctxFileNode_Defragment.Index = 2;
			this.ctxFileNode_Defragment.OwnerDraw = true;
			this.ctxFileNode_Defragment.Text = StringLookup.Get(26412);
			this.ctxFileNode_Defragment.Click += new System.EventHandler(this.ctxFileNode_Defragment_Click);
			this.ctxFileNode_Reindex.ImageList = null;
			this.ctxFileNode_Reindex.Index = 3;
			this.ctxFileNode_Reindex.OwnerDraw = true;
			this.ctxFileNode_Reindex.Text = StringLookup.Get(26442);
			this.ctxFileNode_Reindex.Click += new System.EventHandler(this.ctxFileNode_Reindex_Click);
			this.ctxFileNode_Separator2.ImageList = null;
			this.ctxFileNode_Separator2.Index = 4;
			this.ctxFileNode_Separator2.OwnerDraw = true;
			this.ctxFileNode_Separator2.Text = StringLookup.Get(3506);
			this.ctxFileNode_Export.ImageIndex = 3;
			this.ctxFileNode_Export.ImageList = this.imageListMenu;
			this.ctxFileNode_Export.Index = 5;
			this.ctxFileNode_Export.OwnerDraw = true;
			this.ctxFileNode_Export.Text = StringLookup.Get(26480);
			this.ctxFileNode_Export.Click += new System.EventHandler(this.ctxFileNode_Export_Click);
			this.ctxFileNode_Separator3.ImageList = null;
			this.ctxFileNode_Separator3.Index = 6;
			this.ctxFileNode_Separator3.OwnerDraw = true;
			this.ctxFileNode_Separator3.Text = StringLookup.Get(3506);
			this.ctxFileNode_Flush.ImageList = null;
			this.ctxFileNode_Flush.Index = 7;
			this.ctxFileNode_Flush.OwnerDraw = true;
			this.ctxFileNode_Flush.Text = StringLookup.Get(26516);
			this.ctxFileNode_Flush.Click += new System.EventHandler(this.ctxFileNode_Flush_Click);
			this.ctxFileNode_Separator4.ImageList = null;
			this.ctxFileNode_Separator4.Index = 8;
			this.ctxFileNode_Separator4.OwnerDraw = true;
			this.ctxFileNode_Separator4.Text = StringLookup.Get(3506);
			this.ctxFileNode_RegisteredTypes.ImageIndex = 1;
			this.ctxFileNode_RegisteredTypes.ImageList = this.imageListMenu;
			this.ctxFileNode_RegisteredTypes.Index = 9;
			this.ctxFileNode_RegisteredTypes.OwnerDraw = true;
			this.ctxFileNode_RegisteredTypes.Text = StringLookup.Get(26546);
			this.ctxFileNode_RegisteredTypes.Click += new System.EventHandler(this.ctxFileNode_RegisteredTypes_Click);
			base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			base.ClientSize = new System.Drawing.Size(928, 553);
			base.Controls.Add(this.tabControlContent);
			base.Controls.Add(this.splitterMain);
			base.Controls.Add(this.tabControlServer);
			base.Controls.Add(this.statusBar);
			base.Icon = (System.Drawing.Icon)componentResourceManager.GetObject(StringLookup.Get(1268));
			base.MaximizeBox = false;
			base.Menu = this.mainMenu;
			base.MinimizeBox = false;
			base.Name = StringLookup.Get(26718);
			base.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = StringLookup.Get(26756);
			((System.ComponentModel.ISupportInitialize)this.statusBarPanelInfo).EndInit();
			((System.ComponentModel.ISupportInitialize)this.statusBarPanelTask).EndInit();
			this.tabControlServer.ResumeLayout(false);
			this.tabPageFile.ResumeLayout(false);
			this.tabControlContent.ResumeLayout(false);
			this.tabPageItems.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Keeps the four radio-style View menu checks in step with the list mode. Each call sets
		/// one check and clears the other three, then applies the mode.
		/// </summary>
		private void SetView(System.Windows.Forms.View view)
		{
			this.menuViewLargeIcons.Checked = view == System.Windows.Forms.View.LargeIcon;
			this.menuViewSmallIcons.Checked = view == System.Windows.Forms.View.SmallIcon;
			this.menuViewList.Checked = view == System.Windows.Forms.View.List;
			this.menuViewDetails.Checked = view == System.Windows.Forms.View.Details;
			this.listView.View = view;
		}

		/// <summary>
		/// Fixes the tree shape that the rest of the form relies on: Nodes[0] is the server node
		/// and its Nodes[0] is the file node. RefreshFileNode and several handlers index these
		/// positions directly.
		/// </summary>
		private void InitTree()
		{
			System.Windows.Forms.TreeNode treeNode = new ServerNode(StringLookup.Get(26800), 0, 1);
			this.treeView.Nodes.Add(treeNode);
			treeNode.Nodes.Add(new FileNode(this.dataFile, 2));
			treeNode.Nodes[0].ContextMenu = this.ctxFileNode;
			// Starts the tree on the file node. The list contents for it come from
			// treeView_AfterSelect.
			this.treeView.SelectedNode = treeNode.Nodes[0];
		}

		/// <summary>
		/// Rebuilds the list as the file node's series list, whichever tree node is selected at the
		/// time.
		/// </summary>
		private void RefreshFileNode()
		{
			this.UpdateListView(this.treeView.Nodes[0].Nodes[0]);
		}

		/// <summary>
		/// Always clears the list's columns, rows and context menu first, so a node kind with no
		/// branch below leaves an empty list with no menu.
		/// </summary>
		private void UpdateListView(System.Windows.Forms.TreeNode node)
		{
			this.listView.BeginUpdate();
			this.listView.Columns.Clear();
			this.listView.Items.Clear();
			this.listView.ContextMenu = null;
			// A null node still gets EndUpdate to balance the BeginUpdate above.
			if (node == null)
			{
				this.listView.EndUpdate();
				return;
			}
			// Server node: six columns and a single row describing the file, with the file-level
			// menu attached.
			if (node is ServerNode)
			{
				this.listView.Columns.Add(new StringColumn(StringLookup.Get(750), 100, System.Windows.Forms.HorizontalAlignment.Left));
				this.listView.Columns.Add(new StringColumn(StringLookup.Get(25146), 100, System.Windows.Forms.HorizontalAlignment.Left));
				// listView_ColumnClick casts every header to SortedColumnHeader, so any column
				// added here must be of that kind for sorting to work.
				this.listView.Columns.Add(new IntegerColumn(StringLookup.Get(26820), 100, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new LongColumn(StringLookup.Get(26848), 120, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new LongColumn(StringLookup.Get(26896), 120, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new LongColumn(StringLookup.Get(26948), 120, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Items.Add(new FileViewItem(this.dataFile, 2));
				this.listView.ContextMenu = this.ctxFile;
			}
			// File node: one row per series. The status text and cursor are saved first and
			// restored after the loop.
			if (node is FileNode)
			{
				string text = this.statusBar.Panels[0].Text;
				System.Windows.Forms.Cursor cursor = base.Cursor;
				DataFile file = (node as FileNode).File;
				this.statusBar.Panels[0].Text = StringLookup.Get(26998) + file.Name + StringLookup.Get(27068);
				base.Cursor = System.Windows.Forms.Cursors.WaitCursor;
				this.listView.Columns.Add(new StringColumn(StringLookup.Get(750), 150, System.Windows.Forms.HorizontalAlignment.Left));
				this.listView.Columns.Add(new IntegerColumn(StringLookup.Get(14076), 80, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new DateTimeColumn(StringLookup.Get(27074), 150, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new DateTimeColumn(StringLookup.Get(27106), 150, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new StringColumn(StringLookup.Get(25768), 60, System.Windows.Forms.HorizontalAlignment.Right));
				this.listView.Columns.Add(new StringColumn(StringLookup.Get(27136), 60, System.Windows.Forms.HorizontalAlignment.Right));
				// Each series in the file becomes one SeriesViewItem, so a file with 200 series
				// yields 200 rows.
				foreach (FileSeries series in file.Series)
				{
					this.listView.Items.Add(new SeriesViewItem(series, 3));
				}
				this.listView.ContextMenu = this.ctxSeries;
				this.statusBar.Panels[0].Text = text;
				base.Cursor = cursor;
			}
			this.listView.EndUpdate();
		}

		private void menuViewLargeIcons_Click(object sender, System.EventArgs e)
		{
			this.SetView(System.Windows.Forms.View.LargeIcon);
		}

		private void menuViewSmallIcons_Click(object sender, System.EventArgs e)
		{
			this.SetView(System.Windows.Forms.View.SmallIcon);
		}

		private void menuViewList_Click(object sender, System.EventArgs e)
		{
			this.SetView(System.Windows.Forms.View.List);
		}

		private void menuViewDetails_Click(object sender, System.EventArgs e)
		{
			this.SetView(System.Windows.Forms.View.Details);
		}

		/// <summary>
		/// Only the server node changes its icon when it is expanded or collapsed. Other node kinds
		/// are ignored.
		/// </summary>
		private void treeView_AfterCollapse(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node is ServerNode)
			{
				(e.Node as ServerNode).UpdateIcon();
			}
		}

		private void treeView_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (e.Node is ServerNode)
			{
				(e.Node as ServerNode).UpdateIcon();
			}
		}

		/// <summary>
		/// A file node puts its DataFile in the property grid, while any other node clears the grid
		/// to null. The list is then rebuilt for the new node.
		/// </summary>
		private void treeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			object selected = null;
			if (e.Node is FileNode)
			{
				selected = (e.Node as FileNode).File;
			}
			this.ShowProperties(selected);
			this.UpdateListView(e.Node);
		}

		private void ShowProperties(object obj)
		{
			this.propertyGrid.SelectedObject = obj;
		}

		/// <summary>
		/// All file actions start disabled and are enabled only when exactly one row is selected.
		/// In the server list the only row is the file row, so clicking blank space leaves every
		/// entry greyed.
		/// </summary>
		private void ctxFile_Popup(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = this.listView.SelectedItems;
			this.ctxFile_NewSeries.Enabled = false;
			this.ctxFile_Defragment.Enabled = false;
			this.ctxFile_Reindex.Enabled = false;
			this.ctxFile_RegisteredTypes.Enabled = false;
			this.ctxFile_Flush.Enabled = false;
			this.ctxFile_Export.Enabled = false;
			if (selectedItems.Count == 1)
			{
				this.ctxFile_NewSeries.Enabled = true;
				this.ctxFile_Defragment.Enabled = true;
				this.ctxFile_Reindex.Enabled = true;
				this.ctxFile_RegisteredTypes.Enabled = true;
				this.ctxFile_Flush.Enabled = true;
				this.ctxFile_Export.Enabled = true;
			}
		}

		/// <summary>
		/// The grid shows the single selected file or series. With zero or several rows selected it
		/// shows nothing.
		/// </summary>
		private void listView_Click(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = this.listView.SelectedItems;
			object selected = null;
			if (selectedItems.Count == 1)
			{
				if (selectedItems[0] is FileViewItem)
				{
					DataFile file = (selectedItems[0] as FileViewItem).File;
					selected = file;
				}
				if (selectedItems[0] is SeriesViewItem)
				{
					selected = (selectedItems[0] as SeriesViewItem).Series;
				}
			}
			this.ShowProperties(selected);
		}

		/// <summary>
		/// A press on blank space, where GetItemAt finds no row, clears the grid.
		/// </summary>
		private void listView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.listView.GetItemAt(e.X, e.Y) == null)
			{
				this.ShowProperties(null);
			}
		}

		/// <summary>
		/// View, Reindex, MakeBars, Export and Rename need exactly one selected series, while Clear
		/// and Delete accept any non-zero count. For example, with three rows selected only Clear
		/// and Delete are enabled. New Series is never disabled here.
		/// </summary>
		private void ctxSeries_Popup(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection selectedItems = this.listView.SelectedItems;
			this.ctxSeries_View.Enabled = false;
			this.ctxSeries_Reindex.Enabled = false;
			this.ctxSeries_MakeBars.Enabled = false;
			this.ctxSeries_Export.Enabled = false;
			this.ctxSeries_Rename.Enabled = false;
			this.ctxSeries_Clear.Enabled = false;
			this.ctxSeries_Delete.Enabled = false;
			if (selectedItems.Count == 1)
			{
				this.ctxSeries_View.Enabled = true;
				this.ctxSeries_Reindex.Enabled = true;
				this.ctxSeries_Export.Enabled = true;
				this.ctxSeries_Rename.Enabled = true;
				this.ctxSeries_MakeBars.Enabled = true;
			}
			if (selectedItems.Count > 0)
			{
				this.ctxSeries_Clear.Enabled = true;
				this.ctxSeries_Delete.Enabled = true;
			}
		}

		private void ctxSeries_NewSeries_Click(object sender, System.EventArgs e)
		{
			this.NewSeries();
		}

		private void ctxFile_NewSeries_Click(object sender, System.EventArgs e)
		{
			this.NewSeries();
		}

		/// <summary>
		/// Collects the names of every selected row. Each row is cast to SeriesViewItem, which
		/// holds in the file-node list, the only list that carries this menu.
		/// </summary>
		private void ctxSeries_Delete_Click(object sender, System.EventArgs e)
		{
			ArrayList arrayList = new ArrayList();
			foreach (SeriesViewItem selectedItem in this.listView.SelectedItems)
			{
				arrayList.Add(selectedItem.Series.Name);
			}
			this.DeleteSeries(arrayList.ToArray(typeof(string)) as string[]);
		}

		/// <summary>
		/// One name gets a message built around that name, and several names get a single generic
		/// message. On Yes each series is removed by name, and the list is rebuilt once at the end.
		/// </summary>
		private void DeleteSeries(string[] names)
		{
			string text = (names.Length != 1) ? StringLookup.Get(27164) : (StringLookup.Get(27254) + names[0] + StringLookup.Get(9600));
			if (MessageBox.Show(this, text, StringLookup.Get(1678), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				foreach (string name in names)
				{
					this.dataFile.Series.Remove(name);
				}
				this.RefreshFileNode();
			}
		}

		private void menuFileExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void ctxFile_RegisteredTypes_Click(object sender, System.EventArgs e)
		{
			this.ShowRegisteredTypes();
		}

		private void ctxSeries_View_Click(object sender, System.EventArgs e)
		{
			// SelectedItems[0] exists because ctxSeries_Popup enables this entry only when exactly
			// one row is selected.
			FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
			this.ViewSeries(series);
		}

		/// <summary>
		/// Only series rows open the viewer. Double-clicking the file row in the server list does
		/// nothing.
		/// </summary>
		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ListViewItem item = this.listView.SelectedItems[0];
			if (item is SeriesViewItem)
			{
				FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
				this.ViewSeries(series);
			}
		}

		/// <summary>
		/// An empty series shows a message instead of the viewer. The viewer is modal and is
		/// disposed once it closes.
		/// </summary>
		private void ViewSeries(FileSeries series)
		{
			if (series.Count > 0)
			{
				ObjectViewer objectViewer = new ObjectViewer(series);
				objectViewer.ShowDialog(this);
				objectViewer.Dispose();
				return;
			}
			MessageBox.Show(StringLookup.Get(27318));
		}

		/// <summary>
		/// Rebuilds the server node's list, the list that carries ctxFile, so the file row shows
		/// the file's figures after defragmenting.
		/// </summary>
		private void ctxFile_Defragment_Click(object sender, System.EventArgs e)
		{
			this.Defragment();
			this.UpdateListView(this.treeView.Nodes[0]);
		}

		/// <summary>
		/// ChangeOrder updates the header's sort order before a comparer is built from it, then the
		/// list is sorted once. The sorter is cleared afterwards, so rows added by later rebuilds
		/// are not sorted again on insertion.
		/// </summary>
		private void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			string text = this.statusBar.Panels[0].Text;
			System.Windows.Forms.Cursor cursor = base.Cursor;
			this.statusBar.Panels[0].Text = StringLookup.Get(27360);
			base.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			SortedColumnHeader sortedColumnHeader = this.listView.Columns[e.Column] as SortedColumnHeader;
			sortedColumnHeader.ChangeOrder();
			this.listView.ListViewItemSorter = new ListViewItemComparer(sortedColumnHeader);
			this.listView.Sort();
			this.listView.ListViewItemSorter = null;
			this.statusBar.Panels[0].Text = text;
			base.Cursor = cursor;
		}

		private void ctxSeries_Clear_Click(object sender, System.EventArgs e)
		{
			ArrayList arrayList = new ArrayList();
			foreach (SeriesViewItem selectedItem in this.listView.SelectedItems)
			{
				arrayList.Add(selectedItem.Series.Name);
			}
			this.ClearSeries(arrayList.ToArray(typeof(string)) as string[]);
		}

		/// <summary>
		/// Clearing empties each named series through the Series indexer but keeps the series in
		/// the file. The confirmation text follows the same one-versus-many rule as DeleteSeries.
		/// </summary>
		private void ClearSeries(string[] names)
		{
			string text = (names.Length != 1) ? StringLookup.Get(27384) : (StringLookup.Get(27472) + names[0] + StringLookup.Get(9600));
			if (MessageBox.Show(this, text, StringLookup.Get(1678), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				foreach (string name in names)
				{
					this.dataFile.Series[name].Clear();
				}
				this.RefreshFileNode();
			}
		}

		/// <summary>
		/// Reindexes only the selected series. Passing this.dataFile lets the dialog work against
		/// the same file, and the list is rebuilt after the dialog closes.
		/// </summary>
		private void ctxSeries_Reindex_Click(object sender, System.EventArgs e)
		{
			FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
			ReindexForm reindexForm = new ReindexForm(this.dataFile, series);
			reindexForm.ShowDialog();
			reindexForm.Dispose();
			this.RefreshFileNode();
		}

		/// <summary>
		/// File-wide reindex from the server list, then that list is rebuilt.
		/// </summary>
		private void ctxFile_Reindex_Click(object sender, System.EventArgs e)
		{
			this.Reindex();
			this.UpdateListView(this.treeView.Nodes[0]);
		}

		/// <summary>
		/// Opens the bar-making dialog on the chosen series, then rebuilds the series list so any
		/// series it produced are shown.
		/// </summary>
		private void ctxSeries_MakeBars_Click(object sender, System.EventArgs e)
		{
			FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
			BarMakerForm barMakerForm = new BarMakerForm(this.dataFile, series);
			barMakerForm.ShowDialog();
			barMakerForm.Dispose();
			this.RefreshFileNode();
		}

		/// <summary>
		/// Exports only the selected series. Nothing in the file changes, so the list is not
		/// rebuilt.
		/// </summary>
		private void ctxSeries_Export_Click(object sender, System.EventArgs e)
		{
			FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
			ExportSingleSeriesForm exportSingleSeriesForm = new ExportSingleSeriesForm();
			exportSingleSeriesForm.SetDataSeries(series);
			exportSingleSeriesForm.ShowDialog(this);
			exportSingleSeriesForm.Dispose();
		}

		/// <summary>
		/// Nothing happens unless the dialog returns OK with a different name. A name already in
		/// the file shows an error and leaves the series unchanged. The dialog is disposed on every
		/// path.
		/// </summary>
		private void ctxSeries_Rename_Click(object sender, System.EventArgs e)
		{
			FileSeries series = (this.listView.SelectedItems[0] as SeriesViewItem).Series;
			RenameForm renameForm = new RenameForm();
			renameForm.SeriesName = series.Name;
			if (renameForm.ShowDialog(this) == System.Windows.Forms.DialogResult.OK && renameForm.SeriesName != series.Name)
			{
				if (this.dataFile.Series.Contains(renameForm.SeriesName))
				{
					MessageBox.Show(this, StringLookup.Get(27534) + renameForm.SeriesName + StringLookup.Get(27560), StringLookup.Get(2184), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				else
				{
					this.dataFile.Series.Rename(series.Name, renameForm.SeriesName);
					this.RefreshFileNode();
				}
			}
			renameForm.Dispose();
		}

		private void ctxFile_Flush_Click(object sender, System.EventArgs e)
		{
			this.FlushAll();
			this.UpdateListView(this.treeView.Nodes[0]);
		}

		private void ctxFile_Export_Click(object sender, System.EventArgs e)
		{
			this.ExportSeries();
		}

		/// <summary>
		/// The tree file node's menu reuses the same helpers as the list menus.
		/// </summary>
		private void ctxFileNode_NewSeries_Click(object sender, System.EventArgs e)
		{
			this.NewSeries();
		}

		private void ctxFileNode_Defragment_Click(object sender, System.EventArgs e)
		{
			this.Defragment();
		}

		private void ctxFileNode_Reindex_Click(object sender, System.EventArgs e)
		{
			this.Reindex();
			this.RefreshFileNode();
		}

		private void ctxFileNode_Export_Click(object sender, System.EventArgs e)
		{
			this.ExportSeries();
		}

		private void ctxFileNode_Flush_Click(object sender, System.EventArgs e)
		{
			this.FlushAll();
		}

		private void ctxFileNode_RegisteredTypes_Click(object sender, System.EventArgs e)
		{
			this.ShowRegisteredTypes();
		}

		/// <summary>
		/// The same dialog is shown again after a duplicate-name error, so the user can correct the
		/// name. The loop ends only on OK with a new name, which adds the series and rebuilds the
		/// list, or on Cancel. Any other dialog result also shows the dialog again.
		/// </summary>
		private void NewSeries()
		{
			NewSeriesDialog newSeriesDialog = new NewSeriesDialog(this.dataFile.Name);
			bool flag = true;
			while (flag)
			{
				switch (newSeriesDialog.ShowDialog(this))
				{
				case System.Windows.Forms.DialogResult.OK:
				{
					string seriesName = newSeriesDialog.SeriesName;
					if (this.dataFile.Series.Contains(seriesName))
					{
						MessageBox.Show(this, StringLookup.Get(27596), StringLookup.Get(2184), MessageBoxButtons.OK, MessageBoxIcon.Hand);
						break;
					}
					this.dataFile.Series.Add(seriesName);
					this.RefreshFileNode();
					flag = false;
					break;
				}
				case System.Windows.Forms.DialogResult.Cancel:
					flag = false;
					break;
				}
			}
		}

		private void Defragment()
		{
			DefragmentForm defragmentForm = new DefragmentForm(this.dataFile);
			defragmentForm.ShowDialog();
			defragmentForm.Dispose();
		}

		/// <summary>
		/// File-wide reindex: the series argument is null, where ctxSeries_Reindex_Click passes the
		/// chosen series.
		/// </summary>
		private void Reindex()
		{
			ReindexForm reindexForm = new ReindexForm(this.dataFile, null);
			reindexForm.ShowDialog();
			reindexForm.Dispose();
		}

		/// <summary>
		/// The export list comes from DataManager.Server.GetDataSeries rather than from dataFile.
		/// </summary>
		private void ExportSeries()
		{
			ExportSeriesForm exportSeriesForm = new ExportSeriesForm();
			exportSeriesForm.SetDataSeriesList(DrameTix.Instruments.DataManager.Server.GetDataSeries());
			exportSeriesForm.ShowDialog(this);
			exportSeriesForm.Dispose();
		}

		/// <summary>
		/// Asks first. On Yes it shows a progress text while each series in the file is flushed in
		/// turn, then restores the previous status text.
		/// </summary>
		private void FlushAll()
		{
			if (MessageBox.Show(StringLookup.Get(27684), StringLookup.Get(27794), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
			{
				string text = this.statusBar.Panels[0].Text;
				this.statusBar.Panels[0].Text = StringLookup.Get(27822);
				foreach (FileSeries fileSeries in this.dataFile.Series)
				{
					fileSeries.Flush();
				}
				this.statusBar.Panels[0].Text = text;
			}
		}

		/// <summary>
		/// Registered types are shown for the same file the form edits. The dialog is modal and
		/// disposed afterwards.
		/// </summary>
		private void ShowRegisteredTypes()
		{
			RegisteredTypesForm registeredTypesForm = new RegisteredTypesForm(this.dataFile);
			registeredTypesForm.ShowDialog();
			registeredTypesForm.Dispose();
		}
	}
}
