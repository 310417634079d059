namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanTypeSplit
    {
        public int LoanTypeCode { get; set; }
    }
}
