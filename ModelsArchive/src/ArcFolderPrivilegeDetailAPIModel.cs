/*
 * Describes one user's view and edit flags under a folder privilege, keyed by the privilege code
 * and holding a reference back to the parent privilege model.
 */
namespace Models.Archive
{
    public class ArcFolderPrivilegeDetailAPIModel
    {
        public int? FolderPrivilegeDetailCode { get; set; }
        public int FolderPrivilegeCode { get; set; }
        public int UserCode { get; set; }
        public bool ViewFolder { get; set; }
        public bool EditFolder { get; set; }
        public string UserName { get; set; }

        public string GroupUserName { get; set; }
        public int UserGroupCode { get; set; }
        public bool IsSelected { get; set; }

        public virtual ArcFolderPrivilegeAPIModel FolderPrivilegeCodeNavigation { get; set; }
    }
}
