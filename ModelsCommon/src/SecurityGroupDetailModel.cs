/*
 * Grants one PrivilegeID to a security group, identified by SecurityGroupID and GroupName; it
 * implements IAuditModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityGroupDetailModel : IAuditModel
    {
        public string GroupName { get; set; }
        public int PrivilegeID { get; set; }
        public int SecurityGroupID { get; set; }
    }
}
