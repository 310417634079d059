/*
 * Link row joining one SecurityPrivilege directly to one SecurityUser, the per-user counterpart of
 * SecurityGroupDetail, with optional creation audit fields.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SecurityUserDetail
    {
        public int ID { get; set; }
        public int SecurityUserID { get; set; }
        public int PrivilegeID { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> CreatedBy { get; set; }
    
        public virtual SecurityPrivilege SecurityPrivilege { get; set; }
        public virtual SecurityUser SecurityUser { get; set; }
    }
}
