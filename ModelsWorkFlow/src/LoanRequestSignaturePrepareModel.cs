/*
 * Bundles a loan request and its employee with flags for whether an approving or a refusing
 * signature comment is mandatory, plus two text fields.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class LoanRequestSignaturePrepareModel
    {
        public LoanRequestApiModel LoanRequest { get; set; }
        public Models.Personal.EmployeeModel Employee { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public string RequestSignaturesFiles { get; set; }
        public string EmployeeInstallmentHistory { get; set; }
    }
}
