namespace ERPWeb.Helper
{
    /// <summary>
    /// The keys of the values the site keeps in the session.
    /// </summary>
    public static class SessionKeyConst
    {
        /// <summary>
        /// The menu code of the screen being worked on (also set by DALTATOPermissionActionAttribute).
        /// </summary>
        public const string CurrentMenuCode = "CurrentMenuCode";
    }
}
