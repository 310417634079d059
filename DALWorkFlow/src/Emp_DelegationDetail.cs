namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class Emp_DelegationDetail
    {
        public int DelegationTypeId { get; set; }
    }
}
