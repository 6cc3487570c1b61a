/*
 * BrokerInfo owns one BrokerAccountList, created empty, while the order and position field types
 * only pass name and value through to BrokerInfoField.
 */
namespace DrameTix.Providers {
	public class BrokerInfo {
		BrokerAccountList accounts;

		public BrokerInfo() {
			accounts = new BrokerAccountList();
		}

		public BrokerAccountList Accounts {
			get { return accounts; }
 		}
 	}

	public class BrokerOrderField : BrokerInfoField {

		public BrokerOrderField(string name, string value) : base(name, value) {
		}
 	}

	public class BrokerPositionField : BrokerInfoField {

		public BrokerPositionField(string name, string value) : base(name, value) {
		}
 	}
}
