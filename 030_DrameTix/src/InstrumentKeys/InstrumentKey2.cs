namespace InstrumentKeys;

using System;
using System.Runtime.CompilerServices;

/// <summary>
/// Identifies an instrument by symbol, exchange, currency and account; two instances are equal when
/// their composed keys match.
/// </summary>
internal class InstrumentKey2
{
    private string key;
    private string symbol;
    private string exchange;
    private string currency;
    private string account;

    public InstrumentKey2(string symbol, string exchange, string currency, string account)
    {
        this.Symbol = symbol;
        this.Exchange = exchange;
        this.Currency = currency;
        this.Account = account;
        // The key is built once from the four parts; Equals, GetHashCode and ToString all rely on
        // it, which is why the setters are private.
        this.key = string.Format(StringTable.StringTable.GetString(0x121c), new object[] { symbol, exchange, currency, account });
    }

    /// <summary>
    /// The key of no instrument: its empty key equals no key built from parts.
    /// </summary>
    public InstrumentKey2()
    {
        this.key = string.Empty;
    }

    /// <summary>
    /// The key of an X_TRADER instrument, from the parts XTAPI builds its keys of a request from:
    /// exchange, product, product type and contract.
    /// </summary>
    public InstrumentKey2(XTAPI.TTInstrObj instrument)
        : this(instrument.Exchange, instrument.Product, instrument.ProdType, instrument.Contract)
    {
    }

    public string Symbol
    {
        get
        {
            return this.symbol;
        }
        private set
        {
            this.symbol = value;
        }
    }

    public string Exchange
    {
        get
        {
            return this.exchange;
        }
        private set
        {
            this.exchange = value;
        }
    }

    public string Currency
    {
        get
        {
            return this.currency;
        }
        private set
        {
            this.currency = value;
        }
    }

    public string Account
    {
        get
        {
            return this.account;
        }
        private set
        {
            this.account = value;
        }
    }

    public override int GetHashCode()
    {
        return this.key.GetHashCode();
    }

    public override bool Equals(object o)
    {
        // Objects of any other type fall back to reference equality, so they never equal a key.
        if (!(o is InstrumentKey2))
        {
            return base.Equals(o);
        }
        return (((InstrumentKey2) o).key == this.key);
    }

    public override string ToString()
    {
        return this.key;
    }
}
