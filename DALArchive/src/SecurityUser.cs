/*
 * Holds one login user with credentials, preferences, flags and limits. It links to a group, an
 * optional employee, and collections of folders and folder privilege details, and the constructor
 * starts both collections empty.
 */
using System;
using System.Collections.Generic;

namespace DAL.Archive
{
    public class SecurityUser
    {
        public SecurityUser()
        {
            this.Arc_Folder = new HashSet<Arc_Folder>();
            this.Arc_FolderPrivilegeDetail = new HashSet<Arc_FolderPrivilegeDetail>();
        }
    
        public int SecurityUserCode { get; set; }
        /// <summary>
        /// SecurityGroupCode is not nullable, so every user carries a group value, while
        /// EmployeeCode below is nullable and a user need not match an employee.
        /// </summary>
        public int SecurityGroupCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        public string Lang { get; set; }
        public string Skin { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string UserImage { get; set; }
        public bool IsEditable { get; set; }
        public string Email { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public Nullable<int> EmployeeCode { get; set; }
        public Nullable<int> UserTypeCode { get; set; }
        public Nullable<int> DefaultMenuCode { get; set; }
        /// <summary>
        /// MaxStorageSize is nullable, so null is distinct from a limit of 0; nothing in this class
        /// enforces the limit.
        /// </summary>
        public Nullable<int> MaxStorageSize { get; set; }
        public int SecurityLevel { get; set; }
        public string SignaturePhoto { get; set; }
        public bool IsFirstLogin { get; set; }
        public bool IsHr { get; set; }
        public string MobileLang { get; set; }
    
        public virtual ICollection<Arc_Folder> Arc_Folder { get; set; }
        public virtual Employees Employees { get; set; }
        public virtual ICollection<Arc_FolderPrivilegeDetail> Arc_FolderPrivilegeDetail { get; set; }
        public virtual SecurityGroup SecurityGroup { get; set; }
    }
}
