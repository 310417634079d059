namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_SalaryDetail
    {
        public int SalaryDetailId { get; set; }
        public int NewHireRequestCode { get; set; }
    }
}
