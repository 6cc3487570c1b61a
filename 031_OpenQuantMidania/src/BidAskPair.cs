/*
 * Holds one bid and one ask quote as plain settable properties, each price a double and each size
 * an int, with no behaviour of its own.
 */
namespace OpenQuant.Midania
{
    public class BidAskPair
    {
        public double BidPrice
        {
            get;
            set;
        }

        public int BidSize
        {
            get;
            set;
        }

        public double AskPrice
        {
            get;
            set;
        }

        public int AskSize
        {
            get;
            set;
        }

        public BidAskPair()
        {
        }
    }
}
