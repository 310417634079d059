/*
 * Reimbursement details keyed by MasterRequestCode, naming the beneficiary and member number and
 * holding the request's documents.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ReimbursementRequest
    {
        /// <summary>
        /// Starts the document set empty so documents can be added at once.
        /// </summary>
        public WF_ReimbursementRequest()
        {
            this.WF_ReimbursementDocument = new HashSet<WF_ReimbursementDocument>();
        }

        public int MasterRequestCode { get; set; }
        public string BeneficiaryName { get; set; }
        public string MemberNumber { get; set; }
        public virtual ICollection<WF_ReimbursementDocument> WF_ReimbursementDocument { get; set; }
    }
}
