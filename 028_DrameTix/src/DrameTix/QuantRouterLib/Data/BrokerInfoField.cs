/*
 * Read-only name and value pair; the protected constructor means only derived types create
 * instances.
 */
namespace DrameTix.QuantRouterLib.Data
{
    public class BrokerInfoField
    {
        protected BrokerInfoField(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
