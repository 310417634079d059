using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityGroupDetailModel
    {
        public string GroupName { get; set; }
        public int PrivilegeID { get; set; }
        public int SecurityGroupID { get; set; }
    }
}
