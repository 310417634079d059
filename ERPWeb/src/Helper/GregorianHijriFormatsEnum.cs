namespace ERPWeb.Helper
{
    /// <summary>
    /// How a date is written when it is converted: the day alone.
    /// </summary>
    public enum GregorianHijriFormatsEnum
    {
        DateOnly = 0
    }
}
