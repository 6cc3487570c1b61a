/*
 * Represents one instrument's download as a five-column list row: symbol, status, count, total and
 * message. The properties only store values. Callers apply them to the row with UpdateStatusImage,
 * UpdateCountText and UpdateMessageText. Initialize resets everything to Pending and redraws all
 * columns.
 */
using System;
using System.Text;
using DrameTix.Instruments;
using System.Windows.Forms;
using DrameTix.FIX;
using System.Globalization;
using DownloadTracking;

namespace InstrumentDownloads
{
	internal class DownloadItem : ListViewItem
	{
		private Instrument instrument;

		private DownloadStatus status;

		private int count;

		private int total;

		private string message;

		/// <summary>
		/// Set by the Count and Total setters and by Initialize, and cleared by UpdateCountText, so
		/// the count columns are reformatted only after a change.
		/// </summary>
		private bool countChanged;

		/// <summary>
		/// A Pending row of the instrument, with its five sub-items.
		/// </summary>
		public DownloadItem(Instrument instrument) : base(new string[5])
		{
			this.instrument = instrument;
			this.Initialize();
		}

        public Instrument GetInstrument()
        {
            return this.instrument;
        }

		public DownloadStatus Status
		{
			get
			{
				return this.status;
			}
			set
			{
				this.status = value;
			}
		}

		public int Count
		{
			get
			{
				return this.count;
			}
			set
			{
				this.count = value;
				this.countChanged = true;
			}
		}

		public int Total
		{
			get
			{
				return this.total;
			}
			set
			{
				this.total = value;
				this.countChanged = true;
			}
		}

		public string Message
		{
			get
			{
				return this.message;
			}
			set
			{
				this.message = value;
			}
		}

		public void Initialize()
		{
			this.status = DownloadStatus.Pending;
			this.count = 0;
			this.total = 0;
			this.message = "";
			this.countChanged = true;
			// The symbol is read through a FIXInstrument cast, so any other Instrument type throws
			// InvalidCastException here.
			this.SubItems[0].Text = ((FIXInstrument)this.instrument).Symbol;
			this.UpdateStatusImage();
			this.UpdateCountText();
			this.UpdateMessageText();
		}

		public void UpdateStatusImage()
		{
			// The image index follows the status: Pending 0, Downloading 1, Done 2, Error 3,
			// Cancelled 4. Any other value throws ArgumentException.
			this.SubItems[1].Text = this.status.ToString();
			switch (this.status)
			{
				case DownloadStatus.Pending:
					this.ImageIndex = 0;
					break;
				case DownloadStatus.Downloading:
					this.ImageIndex = 1;
					break;
				case DownloadStatus.Done:
					this.ImageIndex = 2;
					break;
				case DownloadStatus.Error:
					this.ImageIndex = 3;
					break;
				case DownloadStatus.Cancelled:
					this.ImageIndex = 4;
					break;
				default:
					throw new ArgumentException(string.Format(StringTable.StringLookup.GetString(19842), this.status));
			}
		}

		public void UpdateCountText()
		{
			if (this.countChanged)
			{
				// Cloned so that the zero-decimal setting affects only this formatting, not the
				// current culture's shared object.
				NumberFormatInfo numberFormatInfo = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
				numberFormatInfo.NumberDecimalDigits = 0;
				// When the counts are equal or the total is 0, both are shown as plain numbers,
				// which also avoids dividing by zero. Otherwise the count is shown with an integer
				// percent: count 50 of 200 gives 25, and 1 of 3 gives 33.
				if (this.count == this.total || this.total == 0)
				{
					this.SubItems[2].Text = this.count.ToString(StringTable.StringLookup.GetString(19886), numberFormatInfo);
					this.SubItems[3].Text = this.total.ToString(StringTable.StringLookup.GetString(19886), numberFormatInfo);
				}
				else
				{
					int num = this.count * 100 / this.total;
					this.SubItems[2].Text = string.Format(numberFormatInfo, StringTable.StringLookup.GetString(19892), this.count, num);
					this.SubItems[3].Text = this.total.ToString(StringTable.StringLookup.GetString(19886), numberFormatInfo);
				}
				this.countChanged = false;
			}
		}

		public void UpdateMessageText()
		{
			this.SubItems[4].Text = this.message;
		}
	}
}
