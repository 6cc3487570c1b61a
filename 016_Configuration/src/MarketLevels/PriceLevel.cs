/*
 * Holds one price and size pair for MarketDataBook, which sorts levels and reads them through the
 * getters. The setters are private, so other classes cannot change a level once it has been
 * constructed.
 */
namespace MarketLevels
{
    class PriceLevel
    {
        private double price;

        private int size;

        public PriceLevel(double price, int size)
        {
            this.price = price;
            this.size = size;
        }

        public double GetPrice()
        {
            return this.price;
        }

        private void SetPrice(double value)
        {
            this.price = value;
        }

        public int GetSize()
        {
            return this.size;
        }

        private void SetSize(int value)
        {
            this.size = value;
        }
    }
}
