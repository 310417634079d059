namespace DALTATO.Utilities
{
    /// <summary>
    /// The language CurrencyNumbering.Convert writes an amount in.
    /// </summary>
    public enum CurrencyNumbers : byte
    {
        Arabic = 1,
        English = 2
    }
}
