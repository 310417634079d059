/*
 * Holds only an optional master request code, which is null when unset.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReimbursementDocumentModel
    {
        public int? MasterRequestCode { get; set; }
    }
}
