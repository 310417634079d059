/*
 * Entity row carrying view and edit flags for a single user under one folder privilege, linked by
 * FolderPrivilegeCode and UserCode.
 */
namespace DAL.Archive
{
    public partial class Arc_FolderPrivilegeDetail
    {
        public int FolderPrivilegeDetailCode { get; set; }
        public int FolderPrivilegeCode { get; set; }
        public int UserCode { get; set; }
        public bool ViewFolder { get; set; }
        public bool EditFolder { get; set; }
    
        public virtual Arc_FolderPrivilege Arc_FolderPrivilege { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
