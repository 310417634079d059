/*
 * Links a user, by UserName, to one employee code, with IsSelected and FullOption flags, and
 * implements IAuditModel.
 */
using System;
using System.Collections.Generic;
using Models.Base;

namespace Models.Common
{
    public class SecurityUserEmployeeModel : IAuditModel
    {
        public int EmployeeCode { get; set; }
        public bool FullOption { get; set; }
        public bool IsSelected { get; set; }
        public string UserName { get; set; }
    }
}
