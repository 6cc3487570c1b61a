/*
 * Kinds of bar, held in one byte; 0 names no kind.
 */
namespace DrameTix.Data
{
    public enum BarType : byte
    {
        Time = 1,
        Tick = 2,
        Volume = 3,
        Range = 4,
        Session = 5,
    }
}
