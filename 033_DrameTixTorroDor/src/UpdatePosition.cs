/*
 * Carries a position change for a named portfolio and symbol, with the values PositionList.Update
 * takes.
 */
namespace DrameTix.TorroDor
{
    internal class UpdatePosition : SmartCOMMessage
    {
        public string Portfolio { get; set; }
        public string Symbol { get; set; }
        public double AVPrice { get; set; }
        public double Amount { get; set; }
        public double Planned { get; set; }
    }
}
