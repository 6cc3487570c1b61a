/*
 * Holds one snapshot as plain record arrays: sessions, orders, trades, positions and accounts,
 * plus two sets each of market, board and security records; the account selector editor reads its
 * accounts.
 */
namespace AccountModel
{
	internal class AccountData
	{
		public Sessions.TradingSession[] sessions;

		public ExpiringInstruments.ExpiringInstrument[] orders;

		public OptionModel.OptionRecord[] trades;

		public Positions.PositionInfo[] positions;

		public MoneyModel.MoneyRecord[] accounts;

		public MarketModel.MarketRecord[] holdings;

		public BoardModel.BoardRecord[] quotes;

		public Securities.SecurityInfo[] securities;

		public MarketModel.MarketRecord[] secondaryHoldings;

		public BoardModel.BoardRecord[] secondaryQuotes;

		public Securities.SecurityInfo[] secondarySecurities;
	}
}
