namespace BLL.Base.Strutcts
{
    /// <summary>
    /// A yes/no flag stored as a number (Active and similar columns).
    /// </summary>
    public enum ConfigureTrueOrFalse
    {
        False = 0,
        True = 1
    }
}
