/*
 * Grants one PrivilegeID directly to a user (SecurityUserID, UserName); it is the user-level
 * counterpart of SecurityGroupDetailModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityUserDetailModel : IAuditModel
    {
        public int PrivilegeID { get; set; }
        public int SecurityUserID { get; set; }
        public string UserName { get; set; }
    }
}
