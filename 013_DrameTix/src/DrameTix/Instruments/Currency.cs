/*
 * Represents a currency as a code plus a text description, offers a fixed set of predefined
 * currency instances, and hands amount conversions to one shared converter object. A static
 * constructor first installs a default CurrencyConverter and then creates every predefined
 * instance. Each constructor call, for predefined and caller-created currencies alike, adds the
 * new instance to CurrencyManager.Currencies. The static and instance Convert overloads hold no
 * conversion logic of their own. They pass the amount, both currencies and an optional date
 * straight to whatever ICurrencyConverter the Converter property currently holds, so replacing
 * that converter changes conversions everywhere at once.
 */
using System;
using System.Text;

namespace DrameTix.Instruments
{
	/// <summary>
	/// Equals and GetHashCode are not overridden, so two instances built with the same code compare
	/// unequal under == and as keys in hash-based collections. To test equality by code, compare
	/// the Code strings or reuse the predefined static fields.
	/// </summary>
	public class Currency
	{
		/// <summary>
		/// Set only by the constructor and exposed without a setter, so a currency's code cannot
		/// change after construction; it is also the value ToString returns.
		/// </summary>
		private string code;

		/// <summary>
		/// Unlike the code, this can be changed later through the Description setter. The
		/// predefined fields are shared objects, so a change made through one reference is seen by
		/// every holder of that instance.
		/// </summary>
		private string description;

		/// <summary>
		/// Static, so one converter serves every Currency instance and every Convert overload. It
		/// starts as a CurrencyConverter created in the static constructor and can be replaced
		/// through Converter.
		/// </summary>
		private static ICurrencyConverter converter;

		/// <summary>
		/// Predefined currencies, each assigned once in the static constructor. Readonly stops a
		/// field from being pointed at another instance, but that instance's Description can still
		/// be set.
		/// </summary>
		public static readonly Currency AED;

		public static readonly Currency AFN;

		public static readonly Currency ALL;

		public static readonly Currency AMD;

		public static readonly Currency ANG;

		public static readonly Currency AOA;

		public static readonly Currency ARS;

		public static readonly Currency AUD;

		public static readonly Currency AWG;

		public static readonly Currency AZN;

		public static readonly Currency BAM;

		public static readonly Currency BBD;

		public static readonly Currency BDT;

		public static readonly Currency BGN;

		public static readonly Currency BHD;

		public static readonly Currency BIF;

		public static readonly Currency BMD;

		public static readonly Currency BND;

		public static readonly Currency BOB;

		public static readonly Currency BRL;

		public static readonly Currency BSD;

		public static readonly Currency BTN;

		public static readonly Currency BWP;

		public static readonly Currency BYR;

		public static readonly Currency BZD;

		public static readonly Currency CAD;

		public static readonly Currency CDF;

		public static readonly Currency CHF;

		public static readonly Currency CLP;

		public static readonly Currency CNY;

		public static readonly Currency COP;

		public static readonly Currency CRC;

		public static readonly Currency CUC;

		public static readonly Currency CUP;

		public static readonly Currency CVE;

		public static readonly Currency CZK;

		public static readonly Currency DJF;

		public static readonly Currency DKK;

		public static readonly Currency DOP;

		public static readonly Currency DZD;

		public static readonly Currency EGP;

		public static readonly Currency ERN;

		public static readonly Currency ETB;

		public static readonly Currency EUR;

		public static readonly Currency FJD;

		public static readonly Currency FKP;

		public static readonly Currency GBP;

		public static readonly Currency GEL;

		public static readonly Currency GGP;

		public static readonly Currency GHS;

		public static readonly Currency GIP;

		public static readonly Currency GMD;

		public static readonly Currency GNF;

		public static readonly Currency GTQ;

		public static readonly Currency GYD;

		public static readonly Currency HKD;

		public static readonly Currency HNL;

		public static readonly Currency HRK;

		public static readonly Currency HTG;

		public static readonly Currency HUF;

		public static readonly Currency IDR;

		public static readonly Currency ILS;

		public static readonly Currency IMP;

		public static readonly Currency INR;

		public static readonly Currency IQD;

		public static readonly Currency IRR;

		public static readonly Currency ISK;

		public static readonly Currency JEP;

		public static readonly Currency JMD;

		public static readonly Currency JOD;

		public static readonly Currency JPY;

		public static readonly Currency KES;

		public static readonly Currency KGS;

		public static readonly Currency KHR;

		public static readonly Currency KMF;

		public static readonly Currency KPW;

		public static readonly Currency KRW;

		public static readonly Currency KWD;

		public static readonly Currency KYD;

		public static readonly Currency KZT;

		public static readonly Currency LAK;

		public static readonly Currency LBP;

		public static readonly Currency LKR;

		public static readonly Currency LRD;

		public static readonly Currency LSL;

		public static readonly Currency LTL;

		public static readonly Currency LYD;

		public static readonly Currency MAD;

		public static readonly Currency MDL;

		public static readonly Currency MGA;

		public static readonly Currency MKD;

		public static readonly Currency MMK;

		public static readonly Currency MNT;

		public static readonly Currency MOP;

		public static readonly Currency MRO;

		public static readonly Currency MUR;

		public static readonly Currency MVR;

		public static readonly Currency MWK;

		public static readonly Currency MXN;

		public static readonly Currency MYR;

		public static readonly Currency MZN;

		public static readonly Currency NAD;

		public static readonly Currency NGN;

		public static readonly Currency NIO;

		public static readonly Currency NOK;

		public static readonly Currency NPR;

		public static readonly Currency NZD;

		public static readonly Currency OMR;

		public static readonly Currency PAB;

		public static readonly Currency PEN;

		public static readonly Currency PGK;

		public static readonly Currency PHP;

		public static readonly Currency PKR;

		public static readonly Currency PLN;

		public static readonly Currency PYG;

		public static readonly Currency QAR;

		public static readonly Currency RON;

		public static readonly Currency RSD;

		public static readonly Currency RUB;

		public static readonly Currency RUR;

		public static readonly Currency RWF;

		public static readonly Currency SAR;

		public static readonly Currency SBD;

		public static readonly Currency SCR;

		public static readonly Currency SDG;

		public static readonly Currency SEK;

		public static readonly Currency SGD;

		public static readonly Currency SHP;

		public static readonly Currency SLL;

		public static readonly Currency SOS;

		public static readonly Currency SPL;

		public static readonly Currency SRD;

		public static readonly Currency STD;

		public static readonly Currency SVC;

		public static readonly Currency SYP;

		public static readonly Currency SZL;

		public static readonly Currency THB;

		public static readonly Currency TJS;

		public static readonly Currency TMT;

		public static readonly Currency TND;

		public static readonly Currency TOP;

		public static readonly Currency TRY;

		public static readonly Currency TTD;

		public static readonly Currency TVD;

		public static readonly Currency TWD;

		public static readonly Currency TZS;

		public static readonly Currency UAH;

		public static readonly Currency UGX;

		public static readonly Currency USD;

		public static readonly Currency UYU;

		public static readonly Currency UZS;

		public static readonly Currency VEF;

		public static readonly Currency VND;

		public static readonly Currency VUV;

		public static readonly Currency WST;

		public static readonly Currency XAF;

		public static readonly Currency XCD;

		public static readonly Currency XDR;

		public static readonly Currency XOF;

		public static readonly Currency XPF;

		public static readonly Currency YER;

		public static readonly Currency ZAR;

		public static readonly Currency ZMW;

		public static readonly Currency ZWD;

		/// <summary>
		/// Read-only view of the code passed to the constructor; there is no way to change it
		/// afterwards.
		/// </summary>
		public string Code
		{
			get
			{
				return this.code;
			}
		}

		/// <summary>
		/// Mutable; setting it only replaces the stored text and leaves the code and the instance's
		/// entry in CurrencyManager as they were.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		/// <summary>
		/// Replacing the converter affects all later conversions made through any Currency, because
		/// the field is static and the getter and setter add no locking or checks. Assigning null
		/// makes every Convert overload throw NullReferenceException, since each one dereferences
		/// the field directly.
		/// </summary>
		public static ICurrencyConverter Converter
		{
			get
			{
				return Currency.converter;
			}
			set
			{
				Currency.converter = value;
			}
		}

		/// <summary>
		/// Runs once, before the first use of any static member and before the first instance is
		/// constructed. The predefined currencies are therefore always created and registered
		/// before any currency a caller constructs.
		/// </summary>
		static Currency()
		{
			// Assigned before any currency is created, so the converter is already in place by the
			// time the first predefined instance exists.
			Currency.converter = new CurrencyConverter();
			// Each of these constructor calls also adds its instance to
			// CurrencyManager.Currencies, so Add is called for the predefined currencies in the
			// order they are written here.
			Currency.AED = new Currency("AED", "UNITED ARAB EMIRATES DIRHAM");
			Currency.AFN = new Currency("AFN", "AFGHANI");
			Currency.ALL = new Currency("ALL", "ALBANIAN LEK");
			Currency.AMD = new Currency("AMD", "ARMENIAN DRAM");
			Currency.ANG = new Currency("ANG", "NETHERLANDS ANTILLIAN GUILDER");
			Currency.AOA = new Currency("AOA", "KWANZA");
			Currency.ARS = new Currency("ARS", "ARGENTINE PESO");
			Currency.AUD = new Currency("AUD", "AUSTRALIAN DOLLAR");
			Currency.AWG = new Currency("AWG", "ARUBAN GUILDER");
			Currency.AZN = new Currency("AZN", "AZERBAIJANIAN MANAT");
			Currency.BAM = new Currency("BAM", "CONVERTIBLE MARKS");
			Currency.BBD = new Currency("BBD", "BARBADOS DOLLAR");
			Currency.BDT = new Currency("BDT", "BANGLADESHI TAKA");
			Currency.BGN = new Currency("BGN", "BULGARIAN LEV");
			Currency.BHD = new Currency("BHD", "BAHRAINI DINAR");
			Currency.BIF = new Currency("BIF", "BURUNDI FRANC");
			Currency.BMD = new Currency("BMD", "BERMUDIAN DOLLAR  (CUSTOMARILY KNOWN AS BERMUDA DOLLAR)");
			Currency.BND = new Currency("BND", "BRUNEI DOLLAR");
			Currency.BOB = new Currency("BOB", "BOLIVIANO MVDOL");
			Currency.BRL = new Currency("BRL", "BRAZILIAN REAL");
			Currency.BSD = new Currency("BSD", "BAHAMIAN DOLLAR");
			Currency.BTN = new Currency("BTN", "NGULTRUM");
			Currency.BWP = new Currency("BWP", "PULA");
			Currency.BYR = new Currency("BYR", "BELARUSSIAN RUBLE");
			Currency.BZD = new Currency("BZD", "BELIZE DOLLAR");
			Currency.CAD = new Currency("CAD", "CANADIAN DOLLAR");
			Currency.CDF = new Currency("CDF", "CONGOLESE FRANC");
			Currency.CHF = new Currency("CHF", "SWISS FRANC WIR EURO");
			Currency.CLP = new Currency("CLP", "CHILEAN PESO UNIDADES DE FOMENTO");
			Currency.CNY = new Currency("CNY", "YUAN RENMINBI");
			Currency.COP = new Currency("COP", "COLOMBIAN PESO UNIDAD DE VALOR REAL");
			Currency.CRC = new Currency("CRC", "COSTA RICAN COLON");
			Currency.CUC = new Currency("CUC", "CUBAN CONVERTIBLE PESO");
			Currency.CUP = new Currency("CUP", "CUBAN PESO");
			Currency.CVE = new Currency("CVE", "CAPE VERDE ESCUDO");
			Currency.CZK = new Currency("CZK", "CZECH KORUNA");
			Currency.DJF = new Currency("DJF", "DJIBOUTI FRANC");
			Currency.DKK = new Currency("DKK", "DANISH KRONE");
			Currency.DOP = new Currency("DOP", "DOMINICAN PESO");
			Currency.DZD = new Currency("DZD", "ALGERIAN DINAR");
			Currency.EGP = new Currency("EGP", "EGYPTIAN POUND");
			Currency.ERN = new Currency("ERN", "NAKFA");
			Currency.ETB = new Currency("ETB", "ETHIOPIAN BIRR");
			Currency.EUR = new Currency("EUR", "EURO");
			Currency.FJD = new Currency("FJD", "FIJI DOLLAR");
			Currency.FKP = new Currency("FKP", "FALKLAND ISLANDS POUND");
			Currency.GBP = new Currency("GBP", "POUND STERLING");
			Currency.GEL = new Currency("GEL", "LARI");
			Currency.GGP = new Currency("GGP", "GUERNSEY POUND");
			Currency.GHS = new Currency("GHS", "GHANA CEDI");
			Currency.GIP = new Currency("GIP", "GIBRALTAR POUND");
			Currency.GMD = new Currency("GMD", "DALASI");
			Currency.GNF = new Currency("GNF", "GUINEAN FRANC");
			Currency.GTQ = new Currency("GTQ", "QUETZAL");
			Currency.GYD = new Currency("GYD", "GUYANA DOLLAR");
			Currency.HKD = new Currency("HKD", "HONG KONG DOLLAR");
			Currency.HNL = new Currency("HNL", "LEMPIRA");
			Currency.HRK = new Currency("HRK", "KUNA");
			Currency.HTG = new Currency("HTG", "GOURDE");
			Currency.HUF = new Currency("HUF", "FORINT");
			Currency.IDR = new Currency("IDR", "RUPIAH");
			Currency.ILS = new Currency("ILS", "NEW ISRAELI SHEQEL");
			Currency.IMP = new Currency("IMP", "ISLE OF MAN POUND");
			Currency.INR = new Currency("INR", "INDIAN RUPEE");
			Currency.IQD = new Currency("IQD", "IRAQI DINAR");
			Currency.IRR = new Currency("IRR", "IRANIAN RIAL");
			Currency.ISK = new Currency("ISK", "ICELAND KRONA");
			Currency.JEP = new Currency("JEP", "JERSEY POUND");
			Currency.JMD = new Currency("JMD", "JAMAICAN DOLLAR");
			Currency.JOD = new Currency("JOD", "JORDANIAN DINAR");
			Currency.JPY = new Currency("JPY", "YEN");
			Currency.KES = new Currency("KES", "KENYAN SHILLING");
			Currency.KGS = new Currency("KGS", "SOM");
			Currency.KHR = new Currency("KHR", "RIEL");
			Currency.KMF = new Currency("KMF", "COMORO FRANC");
			Currency.KPW = new Currency("KPW", "NORTH KOREAN WON");
			Currency.KRW = new Currency("KRW", "WON");
			Currency.KWD = new Currency("KWD", "KUWAITI DINAR");
			Currency.KYD = new Currency("KYD", "CAYMAN ISLANDS DOLLAR");
			Currency.KZT = new Currency("KZT", "TENGE");
			Currency.LAK = new Currency("LAK", "KIP");
			Currency.LBP = new Currency("LBP", "LEBANESE POUND");
			Currency.LKR = new Currency("LKR", "SRI LANKAN RUPEE");
			Currency.LRD = new Currency("LRD", "LIBERIAN DOLLAR");
			Currency.LSL = new Currency("LSL", "LOTI");
			Currency.LTL = new Currency("LTL", "LITAS");
			Currency.LYD = new Currency("LYD", "LIBYAN DINAR");
			Currency.MAD = new Currency("MAD", "MOROCCAN DIRHAM");
			Currency.MDL = new Currency("MDL", "MOLDOVAN LEU");
			Currency.MGA = new Currency("MGA", "MALAGASY ARIARY");
			Currency.MKD = new Currency("MKD", "DENAR");
			Currency.MMK = new Currency("MMK", "KYAT");
			Currency.MNT = new Currency("MNT", "TUGRIK");
			Currency.MOP = new Currency("MOP", "PATACA");
			Currency.MRO = new Currency("MRO", "OUGUIYA");
			Currency.MUR = new Currency("MUR", "MAURITIUS RUPEE");
			Currency.MVR = new Currency("MVR", "RUFIYAA");
			Currency.MWK = new Currency("MWK", "KWACHA");
			Currency.MXN = new Currency("MXN", "MEXICAN PESO");
			Currency.MYR = new Currency("MYR", "MALAYSIAN RINGGIT");
			Currency.MZN = new Currency("MZN", "METICAL");
			Currency.NAD = new Currency("NAD", "NAMIBIA DOLLAR");
			Currency.NGN = new Currency("NGN", "NAIRA");
			Currency.NIO = new Currency("NIO", "CORDOBA ORO");
			Currency.NOK = new Currency("NOK", "NORWEGIAN KRONE");
			Currency.NPR = new Currency("NPR", "NEPALESE RUPEE");
			Currency.NZD = new Currency("NZD", "NEW ZEALAND DOLLAR");
			Currency.OMR = new Currency("OMR", "RIAL OMANI");
			Currency.PAB = new Currency("PAB", "BALBOA");
			Currency.PEN = new Currency("PEN", "NUEVO SOL");
			Currency.PGK = new Currency("PGK", "KINA");
			Currency.PHP = new Currency("PHP", "PHILIPPINE PESO");
			Currency.PKR = new Currency("PKR", "PAKISTAN RUPEE");
			Currency.PLN = new Currency("PLN", "ZLOTY");
			Currency.PYG = new Currency("PYG", "GUARANI");
			Currency.QAR = new Currency("QAR", "QATARI RIAL");
			Currency.RON = new Currency("RON", "NEW ROMANIAN LEU");
			Currency.RSD = new Currency("RSD", "SERBIAN DINAR");
			Currency.RUB = new Currency("RUB", "RUSSIAN RUBLE");
			// RUB and RUR share the same description but are separate instances with distinct
			// codes. They become two registry entries and are unequal by reference.
			Currency.RUR = new Currency("RUR", "RUSSIAN RUBLE");
			Currency.RWF = new Currency("RWF", "RWANDA FRANC");
			Currency.SAR = new Currency("SAR", "SAUDI RIYAL");
			Currency.SBD = new Currency("SBD", "SOLOMON ISLANDS DOLLAR");
			Currency.SCR = new Currency("SCR", "SEYCHELLES RUPEE");
			Currency.SDG = new Currency("SDG", "SUDANESE POUND");
			Currency.SEK = new Currency("SEK", "SWEDISH KRONA");
			Currency.SGD = new Currency("SGD", "SINGAPORE DOLLAR");
			Currency.SHP = new Currency("SHP", "SAINT HELENA POUND");
			Currency.SLL = new Currency("SLL", "LEONE");
			Currency.SOS = new Currency("SOS", "SOMALI SHILLING");
			Currency.SPL = new Currency("SPL", "SEBORGA LUIGINO");
			Currency.SRD = new Currency("SRD", "SURINAM DOLLAR");
			Currency.STD = new Currency("STD", "DOBRA");
			Currency.SVC = new Currency("SVC", "EL SALVADOR COLON US DOLLAR");
			Currency.SYP = new Currency("SYP", "SYRIAN POUND");
			Currency.SZL = new Currency("SZL", "LILANGENI");
			Currency.THB = new Currency("THB", "BAHT");
			Currency.TJS = new Currency("TJS", "SOMONI");
			Currency.TMT = new Currency("TMT", "NEW TURKMENISTAN MANAT");
			Currency.TND = new Currency("TND", "TUNISIAN DINAR");
			Currency.TOP = new Currency("TOP", "PA ANGAU");
			Currency.TRY = new Currency("TRY", "Turkish New Lira");
			Currency.TTD = new Currency("TTD", "TRINIDAD AND TOBAGO DOLLAR");
			Currency.TVD = new Currency("TVD", "TUVALU DOLLAR");
			Currency.TWD = new Currency("TWD", "New Taiwan Dollar");
			Currency.TZS = new Currency("TZS", "TANZANIAN SHILLING");
			Currency.UAH = new Currency("UAH", "HRYVNIA");
			Currency.UGX = new Currency("UGX", "UGANDA SHILLING");
			Currency.USD = new Currency("USD", "US DOLLAR");
			Currency.UYU = new Currency("UYU", "PESO URUGUAYO PESOS UNIDADES  INDEXADAS");
			Currency.UZS = new Currency("UZS", "UZBEKISTAN SOM");
			Currency.VEF = new Currency("VEF", "VENEZUELAN BOLIVAR");
			Currency.VND = new Currency("VND", "DONG");
			Currency.VUV = new Currency("VUV", "VATU");
			Currency.WST = new Currency("WST", "TALA");
			Currency.XAF = new Currency("XAF", "CFA FRANC BEAC");
			Currency.XCD = new Currency("XCD", "EAST CARIBBEAN DOLLAR");
			Currency.XDR = new Currency("XDR", "SDR (SPECIAL DRAWING RIGHT)");
			Currency.XOF = new Currency("XOF", "CFA FRANC BCEAO");
			Currency.XPF = new Currency("XPF", "CFP FRANC");
			Currency.YER = new Currency("YER", "YEMENI RIAL");
			Currency.ZAR = new Currency("ZAR", "RAND");
			Currency.ZMW = new Currency("ZMW", "ZAMBIAN KWACHA");
			Currency.ZWD = new Currency("ZWD", "ZIMBABWE DOLLAR");
		}

		/// <summary>
		/// Delegates to the two-argument constructor with an empty description, so this instance is
		/// registered in CurrencyManager like any other.
		/// </summary>
		public Currency(string code)
			: this(code, "")
		{
		}

		/// <summary>
		/// Accepts any code, including one that matches a predefined currency, and makes no lookup.
		/// Calling new Currency("USD") therefore creates a second object distinct from Currency.USD
		/// and registers that one as well.
		/// </summary>
		public Currency(string code, string description)
		{
			this.code = code;
			this.description = description;
			// Registering from the constructor keeps every instance ever created reachable from
			// CurrencyManager.Currencies. Nothing here removes entries, so each temporary currency
			// adds another one.
			CurrencyManager.Currencies.Add(this);
		}

		/// <summary>
		/// Static form that takes both currencies explicitly. For example, Convert(10,
		/// Currency.USD, Currency.EUR) becomes converter.Convert(10, USD, EUR), and the rate used
		/// is whatever the current converter supplies.
		/// </summary>
		public static double Convert(double amount, Currency fromCurrency, Currency toCurrency)
		{
			return Currency.converter.Convert(amount, fromCurrency, toCurrency);
		}

		/// <summary>
		/// Same as the three-argument form, but it also passes dateTime on so the converter can
		/// pick a rate for that moment; how the date is used is left to the converter.
		/// </summary>
		public static double Convert(double amount, Currency fromCurrency, Currency toCurrency, DateTime dateTime)
		{
			return Currency.converter.Convert(amount, fromCurrency, toCurrency, dateTime);
		}

		/// <summary>
		/// Instance form with this currency as the source. Currency.GBP.Convert(5, Currency.USD)
		/// makes the same converter call as Convert(5, Currency.GBP, Currency.USD).
		/// </summary>
		public double Convert(double amount, Currency toCurrency)
		{
			return Currency.converter.Convert(amount, this, toCurrency);
		}

		/// <summary>
		/// Dated instance form, equivalent to the static dated overload with this as fromCurrency.
		/// </summary>
		public double Convert(double amount, Currency toCurrency, DateTime dateTime)
		{
			return Currency.converter.Convert(amount, this, toCurrency, dateTime);
		}

		/// <summary>
		/// Returns only the code, so string formatting and interpolation show values like USD
		/// rather than the description. A currency built with a null code yields null here.
		/// </summary>
		public override string ToString()
		{
			return this.code;
		}
	}
}
