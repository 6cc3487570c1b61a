/*
 * Downloads historical trades, quotes, bars or market depth from one provider for a chosen list of
 * instruments, and stores each received item on its instrument. Start builds one request per list
 * row, and a pool thread then feeds those requests to the provider, keeping no more than the
 * chosen number in flight. Provider events add the data, update row counts and free slots; they
 * may run off the UI thread, so every UI change goes through Invoke. The in-flight dictionary is
 * shared between threads under its own lock. SetProvider must run before the form loads, because
 * OnLoad subscribes to that provider's events.
 */
using DrameTix;
using DrameTix.Data;
using DrameTix.FIX;
using DrameTix.Instruments;
using DrameTix.Providers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DateRanges;
using DownloadTracking;
using InstrumentDownloads;
namespace DrameTix.Shared.Data.Import.HistoricalData
{
	public class DownloadForm : Form
	{
		private IHistoricalDataProvider provider;
		/// <summary>
		/// Every request of the current run, keyed by RequestId. Clearing it during a run makes
		/// ProcessRequests stop queuing new requests.
		/// </summary>
		private Dictionary<string, HistoricalDataRequest> requests1;
		/// <summary>
		/// Requests handed to the provider and not yet completed, cancelled or failed. It is
		/// touched from several threads, so each access locks on the dictionary itself.
		/// </summary>
		private Dictionary<string, HistoricalDataRequest> requests2;
		/// <summary>
		/// Maps RequestId to its list row, so provider events can be routed to the right row;
		/// events whose id is not here are ignored.
		/// </summary>
		private Dictionary<string, DownloadItem> items;
		/// <summary>
		/// Per instrument, the first-to-last time span of data already in storage, filled only when
		/// the skip box is checked and the series is non-empty.
		/// </summary>
		private Dictionary<Instrument, DateRange> periods;
		/// <summary>
		/// Set false when a run starts and true once nothing is in flight; it stops the
		/// RefreshItems polling loop.
		/// </summary>
		private bool mFinished;
		private IContainer components;

		private ListView listView1;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private ColumnHeader columnHeader4;

		private Button btnClear;

		private ImageList imageList;

		private ContextMenuStrip contextMenu;

		private ToolStripMenuItem toolStripMenuItem1;

		private Button btnClose;

		private ProgressBar progressBar1;

		private Button btnStart;

		private TabControl tabControl;

		private TabPage tabPage1;

		private GroupBox groupBox1;

		private DateTimePicker dateTimePicker2;

		private DateTimePicker dateTimePicker1;

		private Label label3;

		private TabPage tabPage2;

		private Label label8;

		private Label label9;

		private ComboBox dataTypeComboBox;

		private GroupBox threadControlGroup;

		private Label label6;

		private TrackBar trackBar1;

		private TextBox maxThreadsTextBox;

		private ColumnHeader columnHeader5;

		private ComboBox barSizeComboBox;

		private Label label1;

		private CheckBox checkBox1;

		public DownloadForm()
		{
			this.InitializeComponent();
			this.requests1 = new Dictionary<string, HistoricalDataRequest>();
			this.requests2 = new Dictionary<string, HistoricalDataRequest>();
			this.items = new Dictionary<string, DownloadItem>();
			this.periods = new Dictionary<Instrument, DateRange>();
			// This runs after InitializeComponent, so it replaces the designer's default start
			// date; the default range covers yesterday to today.
			this.dateTimePicker1.Value = DateTime.Today.AddDays(-1.0);
			this.dateTimePicker2.Value = DateTime.Today;
		}

		protected override void OnLoad(EventArgs e)
		{
			this.provider.NewHistoricalTrade += new HistoricalTradeEventHandler(this.OnNewHistoricalTrade);
			this.provider.NewHistoricalQuote += new HistoricalQuoteEventHandler(this.OnNewHistoricalQuote);
			this.provider.NewHistoricalBar += new HistoricalBarEventHandler(this.OnNewHistoricalBar);
			this.provider.NewHistoricalMarketDepth += new HistoricalMarketDepthEventHandler(this.OnNewHistoricalMarketDepth);
			this.provider.HistoricalDataRequestCompleted += new HistoricalDataEventHandler(this.OnHistoricalDataRequestCompleted);
			this.provider.HistoricalDataRequestCancelled += new HistoricalDataEventHandler(this.OnHistoricalDataRequestCancelled);
			this.provider.HistoricalDataRequestError += new HistoricalDataErrorEventHandler(this.OnHistoricalDataRequestError);
			base.OnLoad(e);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// A disabled Close button means a download is running, so closing is refused until
			// OnDownloadFinished enables it again.
			if (!this.btnClose.Enabled)
			{
				e.Cancel = true;
			}
			else
			{
				this.provider.NewHistoricalTrade -= new HistoricalTradeEventHandler(this.OnNewHistoricalTrade);
				this.provider.NewHistoricalQuote -= new HistoricalQuoteEventHandler(this.OnNewHistoricalQuote);
				this.provider.NewHistoricalBar -= new HistoricalBarEventHandler(this.OnNewHistoricalBar);
				this.provider.NewHistoricalMarketDepth -= new HistoricalMarketDepthEventHandler(this.OnNewHistoricalMarketDepth);
				this.provider.HistoricalDataRequestCompleted -= new HistoricalDataEventHandler(this.OnHistoricalDataRequestCompleted);
				this.provider.HistoricalDataRequestCancelled -= new HistoricalDataEventHandler(this.OnHistoricalDataRequestCancelled);
				this.provider.HistoricalDataRequestError -= new HistoricalDataErrorEventHandler(this.OnHistoricalDataRequestError);
				base.OnFormClosing(e);
			}
		}

		protected override void OnShown(EventArgs e)
		{
			this.SelectInstruments();
			base.OnShown(e);
		}

		public void SetProvider(IHistoricalDataProvider provider)
		{
			this.provider = provider;
			// Offers only the data types whose flag is set in the provider's DataType mask,
			// leaving out Undefined.
			foreach (HistoricalDataType historicalDataType in Enum.GetValues(typeof(HistoricalDataType)))
			{
				if (historicalDataType != HistoricalDataType.Undefined && (provider.DataType & historicalDataType) == historicalDataType)
				{
					this.dataTypeComboBox.Items.Add(historicalDataType);
				}
			}
			// With no predefined sizes the combo becomes editable, so the user types a bar size,
			// which ValidateSettings checks with long.TryParse.
			if (provider.BarSizes.Length == 0)
			{
				this.barSizeComboBox.DropDownStyle = ComboBoxStyle.Simple;
			}
			else
			{
				this.barSizeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
				List<int> list = new List<int>(provider.BarSizes);
				list.Sort();
				foreach (int current in list)
				{
					this.barSizeComboBox.Items.Add(current);
				}
			}
			this.trackBar1.Minimum = 1;
			this.trackBar1.Value = 1;
			// A value of -1 is treated as no provider limit and caps the slider at 5; otherwise
			// the slider's maximum is the provider's limit.
			if (provider.MaxConcurrentRequests == -1)
			{
				this.trackBar1.Maximum = 5;
			}
			else
			{
				this.trackBar1.Maximum = provider.MaxConcurrentRequests;
			}
			this.maxThreadsTextBox.Text = this.trackBar1.Value.ToString();
			// Fills the "{0}" placeholder in the designer title with the provider name.
			this.Text = string.Format(this.Text, provider.Name);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			if (this.ValidateSettings())
			{
				// All four maps are rebuilt from the current rows, so state from an earlier run
				// never carries over.
				this.requests1.Clear();
				this.items.Clear();
				this.requests2.Clear();
				this.periods.Clear();
				foreach (DownloadItem current in this.listView1.Items)
				{
					current.Initialize();
					HistoricalDataRequest historicalDataRequest = new HistoricalDataRequest();
					historicalDataRequest.Instrument = (IFIXInstrument)current.GetInstrument();
					historicalDataRequest.DataType = (HistoricalDataType)this.dataTypeComboBox.SelectedItem;
					historicalDataRequest.BeginDate = this.dateTimePicker1.Value.Date;
					historicalDataRequest.EndDate = this.dateTimePicker2.Value.Date;
					if (historicalDataRequest.DataType == HistoricalDataType.Bar)
					{
						historicalDataRequest.BarSize = long.Parse(this.barSizeComboBox.Text);
					}
					this.requests1.Add(historicalDataRequest.RequestId, historicalDataRequest);
					this.items.Add(historicalDataRequest.RequestId, current);
					// Series lookup covers only Quote and Trade, so a stored range is recorded
					// only for those request types, and Bar and MarketDepth data is always added.
					if (this.checkBox1.Checked)
					{
						IDataSeries dataSeries = null;
						switch (historicalDataRequest.DataType)
						{
							case HistoricalDataType.Quote:
								dataSeries = DataManager.GetDataSeries(current.GetInstrument(), "Quote");
								break;
							case HistoricalDataType.Trade:
								dataSeries = DataManager.GetDataSeries(current.GetInstrument(), "Trade");
								break;
						}
						if (dataSeries != null && dataSeries.Count > 0)
						{
							DateRange period = new DateRange(dataSeries.FirstDateTime, dataSeries.LastDateTime);
							this.periods.Add(current.GetInstrument(), period);
						}
					}
				}
				this.groupBox1.Enabled = false;
				this.threadControlGroup.Enabled = false;
				this.btnStart.Enabled = false;
				this.btnClear.Enabled = true;
				this.btnClose.Enabled = false;
				this.progressBar1.Value = 0;
				this.progressBar1.Minimum = 0;
				// One step per request; only completed and failed requests step the bar, so
				// cancelled ones leave it short of full.
				this.progressBar1.Maximum = this.requests1.Count;
				this.progressBar1.Step = 1;
				// The slider value, boxed as the work item state, becomes ProcessRequests'
				// concurrency cap.
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.ProcessRequests), this.trackBar1.Value);
			}
		}

		private void btnClear_Click(object sender, EventArgs e)
		{
			// Emptying requests1 makes ProcessRequests' index check fail, so no further requests
			// are queued; requests already sent are then cancelled one by one.
			this.requests1.Clear();
			List<HistoricalDataRequest> list;
			lock (this.requests2)
			{
				list = new List<HistoricalDataRequest>(this.requests2.Values);
			}
			foreach (HistoricalDataRequest current in list)
			{
				this.provider.CancelHistoricalDataRequest(current.RequestId);
			}
		}

		private bool ValidateSettings()
		{
			string text = null;
			if (this.listView1.Items.Count == 0)
			{
				text = "Instruments not specified";
			}
			else
			{
				if (this.dataTypeComboBox.SelectedIndex == -1)
				{
					text = "Data Type not specified";
				}
				else
				{
					// Dates are compared without time, so a one-day range where From equals To
					// passes.
					if (this.dateTimePicker2.Value.Date < this.dateTimePicker1.Value.Date)
					{
						text = "Invalid date range";
					}
				}
			}
			if (text == null)
			{
				HistoricalDataType historicalDataType = (HistoricalDataType)this.dataTypeComboBox.SelectedItem;
				if (historicalDataType == HistoricalDataType.Bar)
				{
					long num = 0L;
					if (!long.TryParse(this.barSizeComboBox.Text, out num))
					{
						text = "Invalid bar size";
					}
				}
			}
			if (text != null)
			{
				MessageBox.Show(this, text, "", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return text == null;
		}

		/// <summary>
		/// Runs on a pool thread. A request leaves requests2 only through the Completed, Cancelled
		/// or Error handlers, so one of these must fire for each sent request, or the drain loop
		/// below never ends.
		/// </summary>
		private void ProcessRequests(object state)
		{
			this.mFinished = false;
			ThreadPool.QueueUserWorkItem(new WaitCallback(this.RefreshItems));
			// Copy of the values so indexing stays valid; the stop check below reads the live
			// count, which Clear sets to zero.
			List<HistoricalDataRequest> list = new List<HistoricalDataRequest>(this.requests1.Values);
			int maxThreads = (int)state;
			int index = 0;
			while (true)
			{
				// With a cap of 2 and two requests in flight, this spins with 1 ms sleeps until an
				// event handler removes one. The cap is checked before the end test, so the loop
				// also waits here when no requests remain.
				if (this.InFlightCount() == maxThreads)
				{
					Thread.Sleep(1);
					continue;
				}
				if (index >= this.requests1.Count)
				{
					break;
				}
				HistoricalDataRequest historicalDataRequest = list[index];
				index++;
				// The request is marked in flight before it is queued, so a fast completion event
				// always finds an entry to remove.
				lock (this.requests2)
				{
					this.requests2.Add(historicalDataRequest.RequestId, historicalDataRequest);
				}
				WaitCallback waitCallback = new WaitCallback(this.SendRequest);
				this.SetItemStatus(this.items[historicalDataRequest.RequestId], DownloadStatus.Downloading);
				ThreadPool.QueueUserWorkItem(waitCallback, historicalDataRequest);
			}
			// Waits for the last in-flight requests to finish before the UI is re-enabled.
			while (this.InFlightCount() > 0)
			{
				Thread.Sleep(1);
			}
			this.mFinished = true;
			this.InvokeDownloadFinished();
		}

		private int InFlightCount()
		{
			lock (this.requests2)
			{
				return this.requests2.Count;
			}
		}

		private void RemoveInFlight(string requestId)
		{
			lock (this.requests2)
			{
				this.requests2.Remove(requestId);
			}
		}

		private void SendRequest(object request)
		{
			this.provider.SendHistoricalDataRequest((HistoricalDataRequest)request);
		}

		private void RefreshItems(object state)
		{
			while (true)
			{
				if (this.mFinished)
				{
					break;
				}
				// Invoke blocks until the UI thread has run each row's count refresh, so rows
				// update one after another about once a second.
				using (Dictionary<string, DownloadItem>.ValueCollection.Enumerator enumerator = this.items.Values.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						DownloadItem item = enumerator.Current;
						MethodInvoker method = delegate
						{
							item.UpdateCountText();
						};
						this.Invoke(method);
					}
				}
				Thread.Sleep(1000);
			}
		}

		private void StepProgress()
		{
			this.progressBar1.PerformStep();
		}

		private void OnDownloadFinished()
		{
			foreach (DownloadItem current in this.items.Values)
			{
				current.UpdateCountText();
			}
			this.groupBox1.Enabled = true;
			this.threadControlGroup.Enabled = true;
			this.btnStart.Enabled = true;
			this.btnClear.Enabled = false;
			this.btnClose.Enabled = true;
		}

		private void OnNewHistoricalTrade(object sender, HistoricalTradeEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				Instrument instrument = downloadItem.GetInstrument();
				Trade trade = e.Trade;
				DateRange dateRange = null;
				// Items inside the stored span, ends included, are skipped; with stored trades
				// from 10:00 to 15:00, a 09:30 trade is added, but 12:00 and 15:00 are not.
				if (this.periods.TryGetValue(instrument, out dateRange))
				{
					if (trade.DateTime < dateRange.StartTime || trade.DateTime > dateRange.EndTime)
					{
						instrument.Add(trade);
					}
				}
				else
				{
					instrument.Add(trade);
				}
				this.UpdateCount(downloadItem, e);
			}
		}

		private void OnNewHistoricalQuote(object sender, HistoricalQuoteEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				Instrument instrument = downloadItem.GetInstrument();
				Quote quote = e.Quote;
				DateRange dateRange = null;
				if (this.periods.TryGetValue(instrument, out dateRange))
				{
					if (quote.DateTime < dateRange.StartTime || quote.DateTime > dateRange.EndTime)
					{
						instrument.Add(quote);
					}
				}
				else
				{
					instrument.Add(quote);
				}
				this.UpdateCount(downloadItem, e);
			}
		}

		private void OnNewHistoricalBar(object sender, HistoricalBarEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				// Daily bars go through the Daily overload of Add; any other bar uses the general
				// one.
				if (e.Bar is Daily)
				{
					downloadItem.GetInstrument().Add(e.Bar as Daily);
				}
				else
				{
					downloadItem.GetInstrument().Add(e.Bar);
				}
				this.UpdateCount(downloadItem, e);
			}
		}

		private void OnNewHistoricalMarketDepth(object sender, HistoricalMarketDepthEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				Instrument instrument = downloadItem.GetInstrument();
				MarketDepth marketDepth = e.MarketDepth;
				DateRange dateRange = null;
				if (this.periods.TryGetValue(instrument, out dateRange))
				{
					if (marketDepth.DateTime < dateRange.StartTime || marketDepth.DateTime > dateRange.EndTime)
					{
						instrument.Add(marketDepth);
					}
				}
				else
				{
					instrument.Add(marketDepth);
				}
				this.UpdateCount(downloadItem, e);
			}
		}

		private void OnHistoricalDataRequestCompleted(object sender, HistoricalDataEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				this.SetItemStatus(downloadItem, DownloadStatus.Done);
				this.InvokeStepProgress();
				// The slot is freed last, after the row status and progress updates have run
				// through Invoke.
				this.RemoveInFlight(e.RequestId);
			}
		}

		private void OnHistoricalDataRequestCancelled(object sender, HistoricalDataEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				this.SetItemStatus(downloadItem, DownloadStatus.Cancelled);
				this.RemoveInFlight(e.RequestId);
			}
		}

		private void OnHistoricalDataRequestError(object sender, HistoricalDataErrorEventArgs e)
		{
			DownloadItem downloadItem = null;
			if (this.items.TryGetValue(e.RequestId, out downloadItem))
			{
				this.SetItemStatus(downloadItem, DownloadStatus.Error);
				this.SetItemMessage(downloadItem, e.Message);
				this.InvokeStepProgress();
				this.RemoveInFlight(e.RequestId);
			}
		}

		private void UpdateCount(DownloadItem item, HistoricalDataEventArgs args)
		{
			// Total takes the provider's announced length when it is positive; otherwise it tracks
			// Count, so with DataLength 0 the third item shows Count 3 and Total 3.
			item.Count++;
			if (args.DataLength > 0)
			{
				item.Total = args.DataLength;
			}
			else
			{
				item.Total = item.Count;
			}
			// Yields the rest of the time slice to other threads after each event.
			Thread.Sleep(0);
		}

		private void SetItemStatus(DownloadItem item, DownloadStatus status)
		{
			// Status is set on the calling thread, and the image refresh is marshalled to the UI
			// thread; Invoke waits until it has run.
			item.Status = status;
			MethodInvoker method = delegate
			{
				item.UpdateStatusImage();
			};
			this.Invoke(method);
			Thread.Sleep(0);
		}

		private void SetItemMessage(DownloadItem item, string message)
		{
			item.Message = message;
			MethodInvoker method = delegate
			{
				item.UpdateMessageText();
			};
			this.Invoke(method);
			Thread.Sleep(0);
		}

		private void InvokeStepProgress()
		{
			MethodInvoker method = new MethodInvoker(this.StepProgress);
			this.Invoke(method);
		}

		private void InvokeDownloadFinished()
		{
			MethodInvoker method = new MethodInvoker(this.OnDownloadFinished);
			this.Invoke(method);
		}

		private void listView1_Opening(object sender, CancelEventArgs e)
		{
			// Adding instruments is allowed only while no download is running, the same rule as
			// for Close.
			this.toolStripMenuItem1.Enabled = this.btnClose.Enabled;
		}

		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.SelectInstruments();
		}

		private void SelectInstruments()
		{
			List<Instrument> list = new List<Instrument>();
			foreach (DownloadItem current in this.listView1.Items)
			{
				list.Add(current.GetInstrument());
			}
			// The dialog opens with the current instruments pre-selected; on OK the list is
			// rebuilt from its selection, which also resets every row.
			using (InstrumentSelectorDialog instrumentSelectorDialog = new InstrumentSelectorDialog())
			{
				instrumentSelectorDialog.SelectedInstruments = list.ToArray();
				if (instrumentSelectorDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.listView1.BeginUpdate();
					this.listView1.Items.Clear();
					Instrument[] selectedInstruments = instrumentSelectorDialog.SelectedInstruments;
					for (int i = 0; i < selectedInstruments.Length; i++)
					{
						Instrument instrument = selectedInstruments[i];
						this.listView1.Items.Add(new DownloadItem(instrument));
					}
					this.listView1.EndUpdate();
				}
			}
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			this.maxThreadsTextBox.Text = this.trackBar1.Value.ToString();
		}

		private void dataTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Bar size applies only to Bar requests, so its label and combo are enabled only for
			// that type.
			HistoricalDataType historicalDataType = (HistoricalDataType)this.dataTypeComboBox.SelectedItem;
			if (historicalDataType == HistoricalDataType.Bar)
			{
				this.label1.Enabled = true;
				this.barSizeComboBox.Enabled = true;
				return;
			}
			this.label1.Enabled = false;
			this.barSizeComboBox.Enabled = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Status image keys are registered in order 0 to 4, and btnClose is the
		/// form's CancelButton, so Escape also tries to close and is subject to the OnFormClosing
		/// check.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(DownloadForm));
			this.listView1 = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.columnHeader5 = new ColumnHeader();
			this.contextMenu = new ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new ToolStripMenuItem();
			this.imageList = new ImageList(this.components);
			this.btnStart = new Button();
			this.btnClose = new Button();
			this.progressBar1 = new ProgressBar();
			this.btnClear = new Button();
			this.tabControl = new TabControl();
			this.tabPage1 = new TabPage();
			this.groupBox1 = new GroupBox();
			this.checkBox1 = new CheckBox();
			this.barSizeComboBox = new ComboBox();
			this.label1 = new Label();
			this.dataTypeComboBox = new ComboBox();
			this.label8 = new Label();
			this.label9 = new Label();
			this.dateTimePicker1 = new DateTimePicker();
			this.dateTimePicker2 = new DateTimePicker();
			this.label3 = new Label();
			this.tabPage2 = new TabPage();
			this.threadControlGroup = new GroupBox();
			this.trackBar1 = new TrackBar();
			this.maxThreadsTextBox = new TextBox();
			this.label6 = new Label();
			this.contextMenu.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.threadControlGroup.SuspendLayout();
			((ISupportInitialize)this.trackBar1).BeginInit();
			base.SuspendLayout();
			this.listView1.Columns.AddRange(new ColumnHeader[]
			{
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4,
				this.columnHeader5
			});
			this.listView1.ContextMenuStrip = this.contextMenu;
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new Point(8, 104);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.ShowItemToolTips = true;
			this.listView1.Size = new Size(510, 217);
			this.listView1.SmallImageList = this.imageList;
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = View.Details;
			this.columnHeader1.Text = "Instrument";
			this.columnHeader1.Width = 96;
			this.columnHeader2.Text = "Status";
			this.columnHeader2.TextAlign = HorizontalAlignment.Right;
			this.columnHeader2.Width = 92;
			this.columnHeader3.Text = "Count";
			this.columnHeader3.TextAlign = HorizontalAlignment.Right;
			this.columnHeader3.Width = 101;
			this.columnHeader4.Text = "Total";
			this.columnHeader4.TextAlign = HorizontalAlignment.Right;
			this.columnHeader4.Width = 103;
			this.columnHeader5.Text = "Message";
			this.columnHeader5.Width = 91;
			this.contextMenu.Items.AddRange(new ToolStripItem[]
			{
				this.toolStripMenuItem1
			});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new Size(235, 26);
			this.contextMenu.Opening += new CancelEventHandler(this.listView1_Opening);
			this.toolStripMenuItem1.Image = (Image)componentResourceManager.GetObject("toolStripMenuItem1.Image");
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new Size(234, 22);
			this.toolStripMenuItem1.Text = "Add Instrument(s)";
			this.toolStripMenuItem1.Click += new EventHandler(this.toolStripMenuItem1_Click);
			this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Status_Ready.ico");
			this.imageList.Images.SetKeyName(1, "Status_Done.ico");
			this.imageList.Images.SetKeyName(2, "Status_Cancelled.ico");
			this.imageList.Images.SetKeyName(3, "Status_Error.ico");
			this.imageList.Images.SetKeyName(4, "Status_Downloading.ico");
			this.btnStart.Location = new Point(536, 104);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new Size(80, 22);
			this.btnStart.TabIndex = 1;
			this.btnStart.Text = "Start";
			this.btnStart.UseVisualStyleBackColor = true;
			this.btnStart.Click += new EventHandler(this.button1_Click);
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(536, 302);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(80, 22);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.progressBar1.Location = new Point(8, 335);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new Size(510, 17);
			this.progressBar1.TabIndex = 4;
			this.btnClear.Enabled = false;
			this.btnClear.Location = new Point(536, 136);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new Size(80, 22);
			this.btnClear.TabIndex = 5;
			this.btnClear.Text = "Clear";
			this.btnClear.UseVisualStyleBackColor = true;
			this.btnClear.Click += new EventHandler(this.btnClear_Click);
			this.tabControl.Controls.Add(this.tabPage1);
			this.tabControl.Controls.Add(this.tabPage2);
			this.tabControl.Location = new Point(8, 4);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new Size(624, 90);
			this.tabControl.TabIndex = 6;
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Location = new Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new Size(616, 64);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Settings";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.groupBox1.Controls.Add(this.checkBox1);
			this.groupBox1.Controls.Add(this.barSizeComboBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.dataTypeComboBox);
			this.groupBox1.Controls.Add(this.label8);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.dateTimePicker2);
			this.groupBox1.Controls.Add(this.dateTimePicker1);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Dock = DockStyle.Fill;
			this.groupBox1.Location = new Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(616, 64);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.barSizeComboBox.Enabled = false;
			this.barSizeComboBox.FormattingEnabled = true;
			this.barSizeComboBox.Location = new Point(72, 36);
			this.barSizeComboBox.MaxLength = 10;
			this.barSizeComboBox.Name = "barSizeComboBox";
			this.barSizeComboBox.Size = new Size(100, 21);
			this.barSizeComboBox.TabIndex = 12;
			this.label1.Enabled = false;
			this.label1.Location = new Point(8, 36);
			this.label1.Name = "label1";
			this.label1.Size = new Size(63, 20);
			this.label1.TabIndex = 11;
			this.label1.Text = "Bar Size";
			this.label1.TextAlign = ContentAlignment.MiddleLeft;
			this.dataTypeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.dataTypeComboBox.FormattingEnabled = true;
			this.dataTypeComboBox.Location = new Point(72, 12);
			this.dataTypeComboBox.Name = "dataTypeComboBox";
			this.dataTypeComboBox.Size = new Size(100, 21);
			this.dataTypeComboBox.Sorted = true;
			this.dataTypeComboBox.TabIndex = 10;
			this.dataTypeComboBox.SelectedIndexChanged += new EventHandler(this.dataTypeComboBox_SelectedIndexChanged);
			this.label8.Location = new Point(8, 12);
			this.label8.Name = "label8";
			this.label8.Size = new Size(63, 20);
			this.label8.TabIndex = 9;
			this.label8.Text = "Data Type";
			this.label8.TextAlign = ContentAlignment.MiddleLeft;
			this.label9.Location = new Point(192, 12);
			this.label9.Name = "label9";
			this.label9.Size = new Size(63, 20);
			this.label9.TabIndex = 7;
			this.label9.Text = "From";
			this.label9.TextAlign = ContentAlignment.MiddleRight;
			this.dateTimePicker2.Format = DateTimePickerFormat.Short;
			this.dateTimePicker2.Location = new Point(268, 36);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Size = new Size(107, 20);
			this.dateTimePicker2.TabIndex = 5;
			this.dateTimePicker1.Format = DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new Point(268, 12);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new Size(107, 20);
			this.dateTimePicker1.TabIndex = 4;
			this.dateTimePicker1.Value = new DateTime(1980, 1, 1, 0, 0, 0, 0);
			this.label3.Location = new Point(192, 36);
			this.label3.Name = "label3";
			this.label3.Size = new Size(63, 20);
			this.label3.TabIndex = 3;
			this.label3.Text = "To";
			this.label3.TextAlign = ContentAlignment.MiddleRight;
			this.tabPage2.Controls.Add(this.threadControlGroup);
			this.tabPage2.Location = new Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new Size(616, 64);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Thread Control";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.threadControlGroup.Controls.Add(this.trackBar1);
			this.threadControlGroup.Controls.Add(this.maxThreadsTextBox);
			this.threadControlGroup.Controls.Add(this.label6);
			this.threadControlGroup.Dock = DockStyle.Fill;
			this.threadControlGroup.Location = new Point(0, 0);
			this.threadControlGroup.Name = "threadControlGroup";
			this.threadControlGroup.Size = new Size(616, 64);
			this.threadControlGroup.TabIndex = 0;
			this.threadControlGroup.TabStop = false;
			this.trackBar1.AutoSize = false;
			this.trackBar1.Location = new Point(8, 36);
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new Size(168, 20);
			this.trackBar1.TabIndex = 12;
			this.trackBar1.ValueChanged += new EventHandler(this.trackBar1_ValueChanged);
			this.maxThreadsTextBox.Location = new Point(144, 12);
			this.maxThreadsTextBox.Name = "maxThreadsTextBox";
			this.maxThreadsTextBox.ReadOnly = true;
			this.maxThreadsTextBox.Size = new Size(32, 20);
			this.maxThreadsTextBox.TabIndex = 11;
			this.maxThreadsTextBox.TextAlign = HorizontalAlignment.Center;
			this.label6.Location = new Point(8, 12);
			this.label6.Name = "label6";
			this.label6.Size = new Size(140, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Maximum Concurrent Threads";
			this.label6.TextAlign = ContentAlignment.MiddleLeft;
			this.checkBox1.Checked = true;
			this.checkBox1.CheckState = CheckState.Checked;
			this.checkBox1.Location = new Point(389, 12);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new Size(206, 20);
			this.checkBox1.TabIndex = 13;
			this.checkBox1.Text = "Skip if data already in storage";
			this.checkBox1.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			base.ClientSize = new Size(634, 360);
			base.Controls.Add(this.tabControl);
			base.Controls.Add(this.btnClear);
			base.Controls.Add(this.progressBar1);
			base.Controls.Add(this.btnClose);
			base.Controls.Add(this.btnStart);
			base.Controls.Add(this.listView1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DownloadForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Historical Data Import  {0}";
			this.contextMenu.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.threadControlGroup.ResumeLayout(false);
			this.threadControlGroup.PerformLayout();
			((ISupportInitialize)this.trackBar1).EndInit();
			base.ResumeLayout(false);
		}
	}
}
