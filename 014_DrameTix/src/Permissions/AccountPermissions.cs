/*
 * Holds fifteen independent on/off account permission flags, each backed by its own private field.
 * Six flags are properties (SubAccounts, Accounts, Actives, Emitents, Papers, DocTemplates). The
 * other nine are reachable only through Get/Set method pairs, so callers have to use whichever
 * style a given flag offers. A new instance grants nothing, because every flag starts false. The
 * setters store values without checks or side effects.
 */
using System.Runtime.CompilerServices;

namespace Permissions
{
	internal class AccountPermissions
	{
		/// <summary>
		/// Setting this flag leaves Accounts and every other flag unchanged; nothing ties
		/// sub-account access to account access.
		/// </summary>
		public bool SubAccounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.subAccounts;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.subAccounts = value;
			}
		}

		public bool Accounts
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.accounts;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.accounts = value;
			}
		}

		public bool Actives
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.actives;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.actives = value;
			}
		}

		/// <summary>
		/// Drafts has no property, so it is read here and written through SetDrafts, unlike the six
		/// flags exposed as properties.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetDrafts()
		{
			return this.drafts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetDrafts(bool value)
		{
			this.drafts = value;
		}

		/// <summary>
		/// Like Drafts, Reports is reached only through this getter and SetReports.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetReports()
		{
			return this.reports;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetReports(bool value)
		{
			this.reports = value;
		}

		public bool Emitents
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.emitents;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.emitents = value;
			}
		}

		/// <summary>
		/// Transfers and Orders below follow the same method-pair pattern.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetTransfers()
		{
			return this.transfers;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetTransfers(bool value)
		{
			this.transfers = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetOrders()
		{
			return this.orders;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetOrders(bool value)
		{
			this.orders = value;
		}

		public bool Papers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.papers;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.papers = value;
			}
		}

		/// <summary>
		/// Statements, Invoices, Alerts, Exports and Limits also use Get/Set pairs, and each pair
		/// touches only its own field.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetStatements()
		{
			return this.statements;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetStatements(bool value)
		{
			this.statements = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetInvoices()
		{
			return this.invoices;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetInvoices(bool value)
		{
			this.invoices = value;
		}

		public bool DocTemplates
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.docTemplates;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.docTemplates = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetAlerts()
		{
			return this.alerts;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetAlerts(bool value)
		{
			this.alerts = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetExports()
		{
			return this.exports;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetExports(bool value)
		{
			this.exports = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public bool GetLimits()
		{
			return this.limits;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public void SetLimits(bool value)
		{
			this.limits = value;
		}

		/// <summary>
		/// Does nothing, so all fifteen fields keep the bool default of false until a setter or
		/// property assigns them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccountPermissions()
		{
		}

		/// <summary>
		/// Backing fields, one per flag, each written only by its own setter or Set method in this
		/// class.
		/// </summary>
		private bool subAccounts;

		private bool accounts;

		private bool actives;

		private bool drafts;

		private bool reports;

		private bool emitents;

		private bool transfers;

		private bool orders;

		private bool papers;

		private bool statements;

		private bool invoices;

		private bool docTemplates;

		private bool alerts;

		private bool exports;

		private bool limits;
	}
}
