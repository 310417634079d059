/*
 * A document attached to a reimbursement request, linked by the nullable MasterRequestCode.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_ReimbursementDocument
    {
        public int ReimbursementDocumentId { get; set; }
        public Nullable<int> MasterRequestCode { get; set; }
    }
}
