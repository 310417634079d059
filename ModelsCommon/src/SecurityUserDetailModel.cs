using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserDetailModel
    {
        public int PrivilegeID { get; set; }
        public int SecurityUserID { get; set; }
        public string UserName { get; set; }
    }
}
