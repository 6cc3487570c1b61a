/*
 * Sets up a FIX 4.3 provider that keeps separate price and order session credentials and default
 * routing values as categorized, grid-editable properties. Before messages are sent, it fills in
 * any header or order fields they lack. The constructor sets the defaults, points the data
 * dictionary and the log and store paths at installation folders, then registers the instance with
 * ProviderManager. Market data requests go straight to the application built by
 * CreateApplicationInstance. Orders and replaces pass on to the base provider. A small base class
 * also wraps a single Instrument.
 */
using DrameTix.FIX;
using System.ComponentModel;
using Applications;
using DrameTix.FIXApplication;
using static DrameTix.Framework;
using DrameTix.Instruments;
using DrameTix.Providers;

namespace InstrumentHolders
{
	/// <summary>
	/// Keeps the Instrument passed at construction; the protected constructor means only derived
	/// classes can create one.
	/// </summary>
	internal class InstrumentHolder
	{
		private Instrument m_instrument;

		protected InstrumentHolder(Instrument o)
		{
			this.m_instrument = o;
		}

		public Instrument GetInstrument()
		{
			return this.m_instrument;
		}
	}
}

namespace DrameTix.ID
{
	public class Integral : QuickFIX43CommonProvider
	{
		private string priceUsername;

		private string pricePassword;

		private string orderUsername;

		private string orderPassword;

		private string deliverToCompID;

		private string senderSubID;

		private string execInst;

		[Category("Session Settings (Price)"), DisplayName("Username")]
		public string PriceUsername
		{
			get
			{
				return this.priceUsername;
			}
			set
			{
				this.priceUsername = value;
			}
		}

		[PasswordPropertyText(true), DisplayName("Password"), Category("Session Settings (Price)")]
		public string PricePassword
		{
			get
			{
				return this.pricePassword;
			}
			set
			{
				this.pricePassword = value;
			}
		}

		[Category("Session Settings (Order)"), DisplayName("Username")]
		public string OrderUsername
		{
			get
			{
				return this.orderUsername;
			}
			set
			{
				this.orderUsername = value;
			}
		}

		[DisplayName("Password"), Category("Session Settings (Order)"), PasswordPropertyText(true)]
		public string OrderPassword
		{
			get
			{
				return this.orderPassword;
			}
			set
			{
				this.orderPassword = value;
			}
		}

		[DefaultValue("ALL"), Category("Defaults")]
		public string DeliverToCompID
		{
			get
			{
				return this.deliverToCompID;
			}
			set
			{
				this.deliverToCompID = value;
			}
		}

		[Category("Defaults")]
		public string SenderSubID
		{
			get
			{
				return this.senderSubID;
			}
			set
			{
				this.senderSubID = value;
			}
		}

		[DefaultValue("P"), Category("Defaults")]
		public string ExecInst
		{
			get
			{
				return this.execInst;
			}
			set
			{
				this.execInst = value;
			}
		}

		public override string Name
		{
			get
			{
				return "Integral";
			}
		}

		public override string Title
		{
			get
			{
				return "Integral Professional FIX Banks & FX Brokers";
			}
		}

		public override string URL
		{
			get
			{
				return "http://www.integral.com/";
			}
		}

		public override byte Id
		{
			get
			{
				return 35;
			}
		}

		public Integral()
		{
			this.PriceUsername = string.Empty;
			this.PricePassword = string.Empty;
			this.OrderUsername = string.Empty;
			this.OrderPassword = string.Empty;
			// The constructor sets DEMO here, while the attribute above names ALL as the grid's
			// default value.
			this.DeliverToCompID = "DEMO";
			this.SenderSubID = string.Empty;
			this.ExecInst = "P";
			// Builds the dictionary path by appending to the FIX folder, so if FIXDir is C:\X\FIX
			// the result is C:\X\FIX\FIX43.xml.
			base.DataDictionary = string.Format("{0}\\FIX43.xml", Installation.FIXDir.FullName);
			base.FileLogPath = Installation.LogDir.FullName;
			base.FileStorePath = Installation.LogDir.FullName;
			base.PriceFileStorePath = Installation.LogDir.FullName;
			base.OrderFileStorePath = Installation.LogDir.FullName;
			// Registration comes last so the provider is added only after all of its settings and
			// paths are in place.
			ProviderManager.Add(this);
		}

		protected override QuickFIX43CommonApplication CreateApplicationInstance()
		{
			return new FixTradingApplication(this);
		}

		public override void SendMarketDataRequest(FIXMarketDataRequest request)
		{
			// FIX tags 128 (DeliverToCompID) and 50 (SenderSubID) are checked, so values the
			// caller already set are kept and only absent ones take the provider defaults.
			if (!request.ContainsField(128))
			{
				request.DeliverToCompID = this.DeliverToCompID;
			}
			if (!request.ContainsField(50))
			{
				request.SenderSubID = this.SenderSubID;
			}
			// When not connected, the request is not sent; the problem is reported through
			// EmitError instead.
			if (base.IsConnected)
			{
				this.application.Send(request);
			}
			else
			{
				base.EmitError("Price feed is offile, please log in.");
			}
		}

		public override void SendNewOrderSingle(NewOrderSingle order)
		{
			if (!order.ContainsField(50))
			{
				order.SenderSubID = this.SenderSubID;
			}
			// Tag 18 is ExecInst, so an explicit execution instruction on the order overrides the
			// provider default.
			if (!order.ContainsField(18))
			{
				order.ExecInst = this.ExecInst;
			}
			base.SendNewOrderSingle(order);
		}

		public override void SendOrderCancelReplaceRequest(OrderCancelReplaceRequest request)
		{
			// Only ExecInst is defaulted on replaces, and SenderSubID is left as the request
			// carries it.
			if (!request.ContainsField(18))
			{
				request.ExecInst = this.ExecInst;
			}
			base.SendOrderCancelReplaceRequest(request);
		}
	}
}
