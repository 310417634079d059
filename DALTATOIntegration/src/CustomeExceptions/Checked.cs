namespace DALTATO.Integration.CustomeExceptions
{
    /// <summary>
    /// Approved value of a signature row where no decision was picked.
    /// </summary>
    public static class Checked
    {
        public const byte Void = 0;
    }
}
