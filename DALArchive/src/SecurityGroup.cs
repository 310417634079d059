/*
 * Holds a security group with its names, flags and optional password policy code, plus its folder
 * privileges and users; the constructor starts both collections empty so they can be added to
 * directly.
 */
using System;
using System.Collections.Generic;

namespace DAL.Archive
{
    public class SecurityGroup
    {
        public SecurityGroup()
        {
            this.Arc_FolderPrivilege = new HashSet<Arc_FolderPrivilege>();
            this.SecurityUser = new HashSet<SecurityUser>();
        }
    
        public int SecurityGroupCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsEditable { get; set; }
        public bool IsDefault { get; set; }
        public Nullable<int> PasswordPolicyCode { get; set; }
    
        public virtual ICollection<Arc_FolderPrivilege> Arc_FolderPrivilege { get; set; }
        public virtual ICollection<SecurityUser> SecurityUser { get; set; }
    }
}
