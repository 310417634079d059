namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class SecurityUser
    {
        public bool IsGeneral { get; set; }
        public int SecurityUserCode { get; set; }
        public int? EmployeeCode { get; set; }
        public string UserName { get; set; }
        public virtual Employee Employee { get; set; } //#guess?object
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int? ClientUserCode { get; set; } //#guess?nullable
        public int SecurityGroupCode { get; set; } //#guess
        public bool RecieveEmailNotifications { get; set; }
        public string Email { get; set; }
    }
}
