/*
 * Privilege record with Arabic and English descriptions, an optional menu code and a byte type.
 * Groups and users receive it through SecurityGroupDetail and SecurityUserDetail rows, and
 * SecurityPrivilegeAction rows list the area, controller and action routes tied to it.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    
    public partial class SecurityPrivilege
    {
        /// <summary>
        /// Collections start empty so link rows can be attached to a new privilege directly.
        /// </summary>
        public SecurityPrivilege()
        {
            this.SecurityGroupDetails = new HashSet<SecurityGroupDetail>();
            this.SecurityUserDetails = new HashSet<SecurityUserDetail>();
            this.SecurityPrivilegeActions = new HashSet<SecurityPrivilegeAction>();
        }
    
        public int ID { get; set; }
        public string DescriptionAR { get; set; }
        public string DescriptionEN { get; set; }
        public Nullable<int> SystemMenuCode { get; set; }
        public Nullable<byte> PrivilegeType { get; set; }
    
        public virtual ICollection<SecurityGroupDetail> SecurityGroupDetails { get; set; }
        public virtual SystemMenu SystemMenu { get; set; }
        public virtual ICollection<SecurityUserDetail> SecurityUserDetails { get; set; }
        public virtual ICollection<SecurityPrivilegeAction> SecurityPrivilegeActions { get; set; }
    }
}
