namespace Models.Common
{
    /// <summary>
    /// Month numbers as the month look-ups hold them.
    /// </summary>
    public enum SystemMonths : byte
    {
        January = 1,
        February = 2
    }
}
