namespace ERPWeb.Helper
{
    /// <summary>
    /// The language a converted date is written for.
    /// </summary>
    public enum Lang
    {
        EN = 0
    }
}
