/*
 * Holds one symbol's position figures, which PositionList.Update writes.
 */
namespace DrameTix.TorroDor
{
    internal class Position
    {
        public string Symbol { get; set; }
        public double AVPrice { get; set; }
        public double Amount { get; set; }
        public double Planned { get; set; }
    }
}
