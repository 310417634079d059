namespace DALTATOWeb.Helper
{
    /// <summary>
    /// Holder of security values for screens that import it statically; the privilege ids those
    /// screens check are written where they are used.
    /// </summary>
    public static class SecurityEnum
    {
    }
}
