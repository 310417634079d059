/*
 * Describes a security user with user name, names, email and its notification flag, a group code,
 * an optional employee code with the Employee reference, an optional client user code and a
 * general flag.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class SecurityUser
    {
        public bool IsGeneral { get; set; }
        public int SecurityUserCode { get; set; }
        public Nullable<int> EmployeeCode { get; set; }
        public string UserName { get; set; }
        public virtual Employee Employee { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public Nullable<int> ClientUserCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public bool RecieveEmailNotifications { get; set; }
        public string Email { get; set; }
    }
}
