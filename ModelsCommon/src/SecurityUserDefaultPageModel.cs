namespace Models.Common
{
    /// <summary>
    /// The page a user opens by default under a main menu (SecurityUserDefaultPage).
    /// </summary>
    public class SecurityUserDefaultPageModel
    {
        public int SecurityUserCode { get; set; }
        public int ParentMenuCode { get; set; }
        public int? SystemMenuCode { get; set; }
    }
}
