/*
 * Each row type turns one struct into its columns and passes a fixed image index to ListViewItem:
 * 0 for accounts, 1 for exchanges, 2 for commodities, 3 for contracts and 4 for legs. String
 * fields go in as they are, numbers through ToString.
 */
using System.Windows.Forms;
using DrameTix.PS;
using StructFormatting;

// The rows of the contract browser's lists: one column a field, in the order of the columns
// MainForm adds; flags show as StructFormatter writes them.

namespace Instruments.Browser
{
	internal class ExchangeListItem : ListViewItem
	{
		/// <summary>
		/// Fourteen columns, with the exchange name first, so the name is the item's Text. Every
		/// flag between Name and GTStatus except Strategy and Decimals goes through CharToText.
		/// </summary>
		public ExchangeListItem(ExchangeStruct o) : base(new string[]
		{
			o.Name,
			StructFormatter.CharToText(o.QueryEnabled),
			StructFormatter.CharToText(o.AmendEnabled),
			o.Strategy.ToString(),
			StructFormatter.CharToText(o.CustomDecs),
			o.Decimals.ToString(),
			StructFormatter.CharToText(o.TicketType),
			StructFormatter.CharToText(o.RFQA),
			StructFormatter.CharToText(o.RFQT),
			StructFormatter.CharToText(o.EnableBlock),
			StructFormatter.CharToText(o.EnableBasis),
			StructFormatter.CharToText(o.EnableAA),
			StructFormatter.CharToText(o.EnableCross),
			o.GTStatus.ToString()
		}, 1)
		{
		}
	}
}

namespace Instruments.Browser
{
	internal class CommodityListItem : ListViewItem
	{
		/// <summary>
		/// Seven columns: OnePoint and TickSize are already strings, and only TicksPerPoint and
		/// GTStatus are converted.
		/// </summary>
		public CommodityListItem(CommodityStruct o) : base(new string[]
		{
			o.ContractName,
			o.Currency,
			o.Group,
			o.OnePoint,
			o.TicksPerPoint.ToString(),
			o.TickSize,
			o.GTStatus.ToString()
		}, 2)
		{
		}
	}
}

namespace Instruments.Browser
{
	internal class ContractListItem : ListViewItem
	{
		/// <summary>
		/// Fourteen columns, with ContractDate first as the item's Text. The ln fields follow
		/// MarketRef as they stand.
		/// </summary>
		public ContractListItem(ContractStruct o) : base(new string[]
		{
			o.ContractDate,
			o.ExpiryDate,
			o.LastTradeDate,
			o.NumberOfLegs.ToString(),
			o.TicksPerPoint.ToString(),
			o.TickSize,
			StructFormatter.CharToText(o.Tradeable),
			o.GTStatus.ToString(),
			o.Margin,
			StructFormatter.CharToText(o.ESATemplate),
			o.MarketRef,
			o.lnExchangeName,
			o.lnContractName,
			o.lnContractDate
		}, 3)
		{
		}
	}
}

namespace Instruments.Browser
{
	internal class LegListItem : ListViewItem
	{
		/// <summary>
		/// Five string columns, none converted. ContractType is the item's Text.
		/// </summary>
		public LegListItem(LegStruct o) : base(new string[]
		{
			o.ContractType,
			o.ExchangeCommodityName,
			o.ExchangeMaturityCode,
			o.StrikePrice,
			o.ID
		}, 4)
		{
		}
	}
}

namespace Instruments.Browser
{
	internal class AccountListItem : ListViewItem
	{
		/// <summary>
		/// Four columns, with TraderAccount as the item's Text. Only Tradeable is a flag.
		/// </summary>
		public AccountListItem(TraderAcctStruct o) : base(new string[]
		{
			o.TraderAccount,
			o.BackOfficeID,
			StructFormatter.CharToText(o.Tradeable),
			o.LossLimit.ToString()
		}, 0)
		{
		}
	}
}
