/*
 * Holds name and value pairs describing broker data, and BrokerAccountField adds a currency. Every
 * value is fixed by the constructor because the setters are private.
 */
namespace DrameTix.Providers {
	public class BrokerInfoField {

		string name;
		string value;

		/// <summary>
		/// Protected, so only subclasses create fields.
		/// </summary>
		protected BrokerInfoField(string name, string value) {
			this.Name = name;
			this.Value = value;
		}

		public string Name {
			get { return name; }
			private set { name = value; }
		}

		public string Value {
			get { return value; }
			private set { this.value = value; }
		}
	}

	public class BrokerAccountField : BrokerInfoField {
		string currency;

		public BrokerAccountField(string name, string currency, string value) : base(name, value) {
			this.Currency = currency;
		}

		public string Currency {
			get { return currency; }
			private set { currency = value; }
		}
	}
}
