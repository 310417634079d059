namespace ERPWeb.Helper
{
    /// <summary>
    /// Names of the shared views that controllers return by name.
    /// </summary>
    public static class CommonView
    {
        public const string UnAuthorized = "Security/UnAuthorized";
    }
}
