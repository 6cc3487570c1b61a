using System;

namespace DrameTix.QuantRouterLib.Data
{
	public enum TickType : byte
	{
		Bid,
		Ask,
		Last,
		MarketDepth,
	}

	/// <summary>
	/// One price of a subscription: RequestId is the id the subscription was made with, SourceId
	/// the router's provider that gave it.
	/// </summary>
	public class Tick
	{
		public int RequestId { get; set; }

		public int SourceId { get; set; }

		public TickType TickType { get; set; }

		public DateTime DateTime { get; set; }

		public double Price { get; set; }

		public int Size { get; set; }
	}

	/// <summary>
	/// A depth update (TickType MarketDepth): Action 0 new, 1 update, 2 delete, 3 delete from;
	/// Side 0 bid, 1 ask; Position the level.
	/// </summary>
	public class Level2 : Tick
	{
		public Level2()
		{
			this.TickType = TickType.MarketDepth;
		}

		public byte Action { get; set; }

		public byte Side { get; set; }

		public int Position { get; set; }
	}

	public class TickEventArgs : EventArgs
	{
		public TickEventArgs(Tick tick)
		{
			this.Tick = tick;
		}

		public Tick Tick { get; private set; }
	}
}
