namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_LoanTypeDetials
    {
        public int LoanTypeDetialsId { get; set; }
        public int LoanTypeCode { get; set; }
        public bool IsAttachmentRequired { get; set; }
        public string SalaryItems { get; set; }
    }
}
