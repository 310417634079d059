/*
 * Describes a folder privilege for a user group with view and edit flags, an all-users flag,
 * per-user detail rows and the folder it belongs to.
 */
using System.Collections.Generic;

namespace Models.Archive
{
    public class ArcFolderPrivilegeAPIModel
    {
        public int? FolderPrivilegeCode { get; set; }
        public int FolderCode { get; set; }

        public int UserGroupCode { get; set; }
        public bool ViewFolder { get; set; }
        public bool EditFolder { get; set; }
        public bool AllUsers { get; set; }
        public string UserGroupName { get; set; }
        public bool IsSelected { get; set; }
        public virtual List<ArcFolderPrivilegeDetailAPIModel> ArcFolderPrivilegeDetails { get; set; }

        public virtual FolderModel FolderCodeNavigation { get; set; }
    }
}
