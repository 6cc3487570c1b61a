/*
 * Keeps one Position per symbol under a lock. ToArray returns a copy of the list sorted by symbol.
 */
using System.Collections.Generic;

namespace DrameTix.TorroDor
{
    internal class PositionList
    {
        private SortedList<string, Position> positions = new SortedList<string, Position>();

        public Position[] ToArray()
        {
            lock (positions)
                return new List<Position>(positions.Values).ToArray();
        }

        public void Update(string symbol, double avprice, double amount, double planned)
        {
            lock (positions)
            {
                Position position;
                // The first call for a symbol creates its Position. Later calls overwrite the
                // average price, amount and planned values rather than adding to them, so the
                // latest call wins.
                if (!positions.TryGetValue(symbol, out position))
                {
                    position = new Position();
                    position.Symbol = symbol;
                    positions.Add(symbol, position);
                }
                position.AVPrice = avprice;
                position.Amount = amount;
                position.Planned = planned;
            }
        }
    }
}
