/*
 * Entity row granting a user group view and edit rights on one folder, with a separate AllUsers
 * flag. Per-user rows with their own view and edit flags hang off it as Arc_FolderPrivilegeDetail
 * entries.
 */
namespace DAL.Archive
{
    using System;
    using System.Collections.Generic;
    
    public partial class Arc_FolderPrivilege
    {
        public Arc_FolderPrivilege()
        {
            // The detail set starts empty for a new grant.
            this.Arc_FolderPrivilegeDetail = new HashSet<Arc_FolderPrivilegeDetail>();
        }
    
        public int FolderPrivilegeCode { get; set; }
        public int FolderCode { get; set; }
        public int UserGroupCode { get; set; }
        public bool ViewFolder { get; set; }
        public bool EditFolder { get; set; }
        public bool AllUsers { get; set; }
        public int CreatedBy { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<int> ModifiedBy { get; set; }
        public Nullable<System.DateTime> ModificationDate { get; set; }
    
        public virtual Arc_Folder Arc_Folder { get; set; }
        public virtual ICollection<Arc_FolderPrivilegeDetail> Arc_FolderPrivilegeDetail { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
    }
}
