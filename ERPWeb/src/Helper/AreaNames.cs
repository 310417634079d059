namespace ERPWeb.Helper
{
    /// <summary>
    /// Names of the site's areas, as the route values of their links take them.
    /// </summary>
    public static class AreaNames
    {
        public const string AdminComm = "AdminComm";
    }
}
