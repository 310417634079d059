namespace DALTATO.Integration.Service
{
    /// <summary>
    /// Approved value of a signature on which no decision was taken.
    /// </summary>
    public static class EnumStatus
    {
        public const byte Undecided = 0;
    }
}
