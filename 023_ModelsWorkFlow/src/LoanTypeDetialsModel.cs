using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanTypeDetialsModel
    {
        public bool IsAttachmentRequired { get; set; }
        public bool CanEditLoanDate { get; set; }
        public bool DisplayMonthToStartLoanDeduct { get; set; }
        public bool HasGuarantor { get; set; }
        public string SalaryItems { get; set; }
        public List<int> SalaryItemsList { get; set; }
    }
}
