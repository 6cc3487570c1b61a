/*
 * Holds a broker's account list and a one-byte provider id; the list is created once in the
 * constructor and handed out by reference, so callers add accounts to it directly.
 */
namespace DrameTix.QuantRouterLib.Data
{
    public class BrokerInfo
    {
        private BrokerAccountList m_accounts;
        private byte m_provider_id;

        public BrokerInfo()
        {
            this.m_accounts = new BrokerAccountList();
        }

        public BrokerAccountList Accounts
        {
            get
            {
                return this.m_accounts;
            }
        }

        public byte ProviderId
        {
            get
            {
                return this.m_provider_id;
            }
            set
            {
                this.m_provider_id = value;
            }
        }
    }
}
