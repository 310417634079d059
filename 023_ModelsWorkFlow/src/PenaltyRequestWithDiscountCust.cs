using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PenaltyRequestWithDiscountCust
    {
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public string PenaltyRequestNavigation { get; set; }
        public string PenaltyAmountNavigation { get; set; }
        public string EmployeeInfo { get; set; }
    }
}
