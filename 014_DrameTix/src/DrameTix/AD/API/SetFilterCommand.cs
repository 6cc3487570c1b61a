/*
 * Builds the single field of a system-mode "SetFilter" command from two filters. OnSetFields
 * writes one Y/N entry per global permission flag when Global is set, then one entry listing
 * market-data paper ids, or N when there are none, and joins the entries with the SOH character
 * (0x01) into one field. MarketData must be set before fields are built, since its Papers are read
 * without a null check, while Global may be null.
 */
using KeyValueReports;
using Commands;
using Fields;
using Permissions;
using ResourceStrings;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DrameTix.AD.API
{
	internal class SetFilterCommand : Command
	{
		public SetFilterCommand() : base(ReplyModes.ReplyMode.System, "SetFilter")
		{
		}

		private AccountPermissions globalFilter;
		private MarketDataFilter marketDataFilter;

		[LogField]
		public AccountPermissions Global
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.globalFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.globalFilter = value;
			}
		}

		[LogField]
		public MarketDataFilter MarketData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.marketDataFilter;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.marketDataFilter = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSetFields(FieldList fields)
		{
			KeyValueReport report = new KeyValueReport();
			// A null Global skips all fifteen permission entries; the order of the calls below
			// fixes the order of the entries in the field.
			if (this.Global != null)
			{
				report.AddEntry(StringTable.GetResource(6090), this.BoolToString(this.Global.SubAccounts));
				report.AddEntry(StringTable.GetResource(6118), this.BoolToString(this.Global.Accounts));
				report.AddEntry(StringTable.GetResource(6138), this.BoolToString(this.Global.Actives));
				report.AddEntry(StringTable.GetResource(6156), this.BoolToString(this.Global.GetDrafts()));
				report.AddEntry(StringTable.GetResource(6174), this.BoolToString(this.Global.GetReports()));
				report.AddEntry(StringTable.GetResource(6190), this.BoolToString(this.Global.Emitents));
				report.AddEntry(StringTable.GetResource(6210), this.BoolToString(this.Global.GetTransfers()));
				report.AddEntry(StringTable.GetResource(6232), this.BoolToString(this.Global.GetOrders()));
				report.AddEntry(StringTable.GetResource(6264), this.BoolToString(this.Global.Papers));
				report.AddEntry(StringTable.GetResource(6280), this.BoolToString(this.Global.GetStatements()));
				report.AddEntry(StringTable.GetResource(6302), this.BoolToString(this.Global.GetInvoices()));
				report.AddEntry(StringTable.GetResource(6318), this.BoolToString(this.Global.DocTemplates));
				report.AddEntry(StringTable.GetResource(6348), this.BoolToString(this.Global.GetAlerts()));
				report.AddEntry(StringTable.GetResource(6376), this.BoolToString(this.Global.GetExports()));
				report.AddEntry(StringTable.GetResource(6392), this.BoolToString(this.Global.GetLimits()));
			}
			List<String> list = new List<String>();
			foreach (int current in this.MarketData.Papers)
			{
				// Each id gets a trailing space and the list is then joined with a space, so ids 5
				// and 7 give "5  7 ".
				list.Add(String.Format("{0}{1}", current, " "));
			}
			if (list.Count > 0)
			{
				report.AddEntry(StringTable.GetResource(6436), String.Join(" ", list.ToArray()));
			}
			else
			{
				// An empty Papers list still produces this entry, with the value N.
				report.AddEntry(StringTable.GetResource(6436), this.BoolToString(false));
			}
			if (report.Count > 0)
			{
				fields.Add(String.Join("\x0001", report.ToArray()));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private String BoolToString(Boolean value)
		{
			// Flags are sent as the single letters Y or N.
			if (value)
			{
				return "Y";
			}
			return "N";
		}
	}
}
