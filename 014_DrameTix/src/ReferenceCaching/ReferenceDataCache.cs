/*
 * Keeps in-memory lookup tables of reference data (actives, papers, accounts, sub-accounts,
 * document templates, emitents, exchanges, trade places and balances), each keyed by one field of
 * its item. Every public method locks on the instance with Monitor, so loads, lookups, reloads and
 * snapshots from different threads never see a table mid-change. Add methods merge items into
 * their table, and Reload replaces the five instrument-related tables in one locked step.
 * FindDocTemplate looks up one template, and Snapshot copies every table's values into a new
 * InstrumentCache.
 */
using System.Collections.Generic;
using System.Threading;
using DrameTix.AD.API;
using AccountKeys;
using MarketIndex;

namespace ReferenceCaching
{
	internal class ReferenceDataCache
	{
		private Dictionary<string, Active> actives;

		private Dictionary<int, Paper> papers;

		private Dictionary<int, Account> accounts;

		private Dictionary<string, SubAccount> subAccounts;

		private Dictionary<string, DocTemplate> docTemplates;

		private Dictionary<string, Emitent> emitents;

		private Dictionary<string, Exchange> exchanges;

		private Dictionary<string, TradePlace> tradePlaces;

		/// <summary>
		/// Keyed by an AccountKey built from each balance's acc_code, p_code and place_code.
		/// </summary>
		private Dictionary<AccountKey, Balance> balances;

		public ReferenceDataCache()
		{
			actives = new Dictionary<string, Active>();
			papers = new Dictionary<int, Paper>();
			accounts = new Dictionary<int, Account>();
			subAccounts = new Dictionary<string, SubAccount>();
			docTemplates = new Dictionary<string, DocTemplate>();
			emitents = new Dictionary<string, Emitent>();
			exchanges = new Dictionary<string, Exchange>();
			tradePlaces = new Dictionary<string, TradePlace>();
			balances = new Dictionary<AccountKey, Balance>();
		}

		/// <summary>
		/// Empties all nine tables under the lock, unlike Reload, which clears only five.
		/// </summary>
		public void Clear()
		{
			// lockTaken lets the finally block release the monitor only if Enter actually acquired
			// it, even when Enter itself is interrupted by an exception.
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				actives.Clear();
				papers.Clear();
				accounts.Clear();
				subAccounts.Clear();
				docTemplates.Clear();
				emitents.Clear();
				exchanges.Clear();
				tradePlaces.Clear();
				balances.Clear();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddActives(Active[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				// Indexer assignment overwrites, so a duplicate p_code in this or an earlier call
				// keeps the last item; a null items array or null key throws and stops the merge
				// partway, and items added before that stay in the table.
				foreach (Active active in items)
				{
					actives[active.p_code] = active;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddPapers(Paper[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (Paper paper in items)
				{
					papers[paper.paper_no] = paper;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddAccounts(Account[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (Account account in items)
				{
					accounts[account.treaty] = account;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddSubAccounts(SubAccount[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (SubAccount subAccount in items)
				{
					subAccounts[subAccount.acc_code] = subAccount;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddDocTemplates(DocTemplate[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (DocTemplate docTemplate in items)
				{
					docTemplates[docTemplate.doc_id] = docTemplate;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddEmitents(Emitent[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (Emitent emitent in items)
				{
					emitents[emitent.em_code] = emitent;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddExchanges(Exchange[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (Exchange exchange in items)
				{
					exchanges[exchange.ex_code] = exchange;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddTradePlaces(TradePlace[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (TradePlace tradePlace in items)
				{
					tradePlaces[tradePlace.place_code] = tradePlace;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void AddBalances(Balance[] items)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				foreach (Balance balance in items)
				{
					// A new AccountKey is built per balance, and a later balance with an equal key
					// replaces the earlier one.
					balances[new AccountKey(balance.acc_code, balance.p_code, balance.place_code)] = balance;
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public DocTemplate FindDocTemplate(string docId)
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				DocTemplate result;
				// A null docId makes TryGetValue throw ArgumentNullException.
				if (docTemplates.TryGetValue(docId, out result))
				{
					return result;
				}
				// A miss returns a MissingDocTemplate for the id rather than null, so callers get
				// a template object either way.
				return new MissingDocTemplate(docId);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public void Reload(Emitent[] emitents, Active[] actives, Paper[] papers, Exchange[] exchanges, TradePlace[] tradePlaces)
		{
			bool lockTaken = false;
			try
			{
				// The Add calls take the same monitor again; Monitor is re-entrant for the owning
				// thread, so this does not deadlock and the clear-and-refill stays one atomic step
				// for other threads.
				Monitor.Enter(this, ref lockTaken);
				// Only these five tables are cleared; accounts, sub-accounts, document templates
				// and balances keep their contents.
				this.emitents.Clear();
				this.actives.Clear();
				this.papers.Clear();
				this.exchanges.Clear();
				this.tradePlaces.Clear();
				AddEmitents(emitents);
				AddActives(actives);
				AddPapers(papers);
				AddExchanges(exchanges);
				AddTradePlaces(tradePlaces);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}

		public InstrumentCache Snapshot()
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(this, ref lockTaken);
				// Each table's values go into a new array sized to its current Count, which
				// matches because the lock keeps counts fixed while copying. Later adds or clears
				// do not alter these arrays, and element order is whatever the dictionary
				// enumerates.
				InstrumentCache snapshot = new InstrumentCache();
				snapshot.Actives = new Active[actives.Count];
				actives.Values.CopyTo(snapshot.Actives, 0);
				snapshot.Papers = new Paper[papers.Count];
				papers.Values.CopyTo(snapshot.Papers, 0);
				snapshot.Accounts = new Account[accounts.Count];
				accounts.Values.CopyTo(snapshot.Accounts, 0);
				snapshot.SubAccounts = new SubAccount[subAccounts.Count];
				subAccounts.Values.CopyTo(snapshot.SubAccounts, 0);
				snapshot.DocTemplates = new DocTemplate[docTemplates.Count];
				docTemplates.Values.CopyTo(snapshot.DocTemplates, 0);
				snapshot.Emitents = new Emitent[emitents.Count];
				emitents.Values.CopyTo(snapshot.Emitents, 0);
				snapshot.Exchanges = new Exchange[exchanges.Count];
				exchanges.Values.CopyTo(snapshot.Exchanges, 0);
				snapshot.set_TradePlaces(new TradePlace[tradePlaces.Count]);
				tradePlaces.Values.CopyTo(snapshot.get_TradePlaces(), 0);
				snapshot.set_Balances(new Balance[balances.Count]);
				balances.Values.CopyTo(snapshot.get_Balances(), 0);
				return snapshot;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(this);
				}
			}
		}
	}
}
