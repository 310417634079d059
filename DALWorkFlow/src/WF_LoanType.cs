namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanType
    {
        public bool IsVisible { get; set; }
        public int LoanTypeCode { get; set; }
        public virtual ICollection<WF_LoanTypeDetials> WF_LoanTypeDetials { get; set; } //#guess?collection
        public virtual ICollection<WF_LoanTypeSplit> WF_LoanTypeSplit { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsSplitLoan { get; set; } //#guess
        public int LoanBandCode { get; set; } //#guess
        public int LoanCategoryCode { get; set; } //#guess
    }
}
