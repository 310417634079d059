namespace ERPWeb.Helper
{
    /// <summary>
    /// Menu and privilege codes of the organisation screens.
    /// </summary>
    public static class MenuCodeConst
    {
        /// <summary>
        /// The menu of the organisation screens (chart, structure and groups).
        /// </summary>
        public const int Organization = 252;

        public const int OrganizationGroup = 1218;
        public const int CreateOrganizationGroup = 1219;
        public const int EditOrganizationGroup = 1220;
        public const int SaveOrganizationGroup = 1221;
        public const int DeleteOrganizationGroup = 1222;
    }
}
