/*
 * A tree node that owns one child per trading session and indexes each under both its session id
 * and its option session id. TryGetSession picks which index to search by a kind string.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SessionViews;

namespace SessionNodes
{
	internal class SessionTreeNode : TreeNode
	{
		private Dictionary<int, SessionNode> sessionsById;

		private Dictionary<int, SessionNode> sessionsByOptionId;

		public SessionTreeNode()
		{
			sessionsById = new Dictionary<int, SessionNode>();
			sessionsByOptionId = new Dictionary<int, SessionNode>();
		}

		public void AddSession(Sessions.TradingSession session)
		{
			SessionNode sessionNode = new SessionNode(session);
			// A repeated key throws ArgumentException; if only opt_sess_id repeats, the session
			// stays in the id index but never becomes a child.
			sessionsById.Add(session.sess_id, sessionNode);
			sessionsByOptionId.Add(session.opt_sess_id, sessionNode);
			Nodes.Add(sessionNode);
		}

		public bool TryGetSession(int id, string kind, out SessionNode node)
		{
			if (kind != null)
			{
				if (kind == Lookup.StringTable.GetString(1686))
				{
					return sessionsById.TryGetValue(id, out node);
				}
				if (kind == Lookup.StringTable.GetString(1696))
				{
					return sessionsByOptionId.TryGetValue(id, out node);
				}
			}
			// A null or unrecognised kind finds nothing and reports false with a null node.
			node = null;
			return false;
		}
	}
}
