/*
 * A tree node that displays one TradingSession as its id, state name and begin and end times. It
 * also carries a dictionary, keyed by string and initially empty, of AccountTreeNode children for
 * that session's instruments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sessions;
using AccountTreeNodes;

namespace SessionViews
{
	internal class SessionNode :TreeNode
	{
		private TradingSession pls;
		private Dictionary<string, AccountTreeNode> listIstrumentsSession;

		// ---------------------------------------------------------------------------

		public SessionNode (TradingSession plasession) 
			:base ()
		{
			SetSession (plasession);
			// Created here so that Instruments is not null when callers add instrument nodes; its
			// setter is private.
			Instruments = new Dictionary<string, AccountTreeNode> ();
			// The times are formatted with the current culture's default DateTime format.
			if (plasession.begin.Date == plasession.End.Date)
				Text = String.Format ("{0} ({1}) {2} - {3}", plasession.sess_id,
					state_convert (plasession.state), plasession.begin, plasession.End);
			else
				Text = String.Format ("{0} ({1}) {2} - {3}", plasession.sess_id,
					state_convert (plasession.state), plasession.begin, plasession.End);
			// The same image is used for selected and unselected states; the index refers to the
			// owning TreeView's ImageList.
			ImageIndex = SelectedImageIndex = 1;
		}

		// ---------------------------------------------------------------------------

		public TradingSession GetSession ()
		{
			return pls;
		}

		// ---------------------------------------------------------------------------

		private void SetSession (TradingSession value)
		{
			pls = value;
		}

		// ---------------------------------------------------------------------------

		public Dictionary<string, AccountTreeNode> Instruments
		{
			get { return listIstrumentsSession;  }
			private set { listIstrumentsSession = value;  }
		}

		// ---------------------------------------------------------------------------

		private string state_convert (int st)
		{
			switch (st)
			{
				case 0:
					return "Closed";
				case 1:
					return "Preopening";
				case 2:
					return "Trading";
				case 3:
					return "Closing";
				case 4:
					return "Defining status";
			}
			return "Unknown";
		}
	}
}
