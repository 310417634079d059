/*
 * Holds a beneficiary name, a member number and a list of documents. Documents is a second name
 * for WF_ReimbursementDocument.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReimbursementRequestModel
    {
        public string BeneficiaryName { get; set; }
        public string MemberNumber { get; set; }
        public List<ReimbursementDocumentModel> WF_ReimbursementDocument { get; set; }
        /// <summary>
        /// Reads and writes the same backing list, so setting either property changes what both
        /// return.
        /// </summary>
        public List<ReimbursementDocumentModel> Documents { get { return WF_ReimbursementDocument; } set { WF_ReimbursementDocument = value; } }
    }
}
