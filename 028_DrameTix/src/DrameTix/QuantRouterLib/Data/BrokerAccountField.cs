/*
 * Account field that adds a currency to the name and value pair of BrokerInfoField.
 */
namespace DrameTix.QuantRouterLib.Data
{
    public class BrokerAccountField : BrokerInfoField
    {
        public BrokerAccountField(string name, string currency, string value) : base(name, value)
        {
            this.Currency = currency;
        }

        public string Currency { get; private set; }
    }
}
