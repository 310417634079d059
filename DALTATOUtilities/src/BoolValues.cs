namespace DALTATO.Utilities
{
    /// <summary>
    /// A yes/no flag stored as a number (e.g. Active).
    /// </summary>
    public enum BoolValues : byte
    {
        NO = 0,
        YES = 1
    }
}
