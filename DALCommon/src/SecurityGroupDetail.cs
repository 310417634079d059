/*
 * Link row joining one SecurityPrivilege to one SecurityGroup; SecurityGroupID and PrivilegeID
 * hold the keys, and the creation audit fields are optional.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SecurityGroupDetail
    {
        public int ID { get; set; }
        public int SecurityGroupID { get; set; }
        public int PrivilegeID { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> CreatedBy { get; set; }
    
        public virtual SecurityGroup SecurityGroup { get; set; }
        public virtual SecurityPrivilege SecurityPrivilege { get; set; }
    }
}
