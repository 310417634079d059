using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public bool FullOption { get; set; }
        public string UserName { get; set; }
    }
}
