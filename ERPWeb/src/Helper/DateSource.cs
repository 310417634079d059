namespace ERPWeb.Helper
{
    /// <summary>
    /// Where the date that is converted comes from: the server's clock, the full day.
    /// </summary>
    public enum DateSource
    {
        ServerFullDate = 0
    }
}
