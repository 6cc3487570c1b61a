/*
 * Depth operations in one byte; New and UPDATE are only other names for Insert and Update.
 */
namespace DrameTix.Data
{
    public enum MDOperation : byte
    {
        Insert = 0,
        New = Insert,
        Update = 1,
        UPDATE = Update,
        Delete = 2,
        DeleteThru = 3,
        DeleteFrom = 4,
        Reset = 5,
        Undefined = 6,
    }
}
