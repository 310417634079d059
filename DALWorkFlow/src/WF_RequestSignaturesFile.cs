/*
 * Links a signature to a request; RequestTypeCode says which request kind RequestId refers to.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestSignaturesFile
    {
        public int RequestId { get; set; }
        public long SignatureId { get; set; }
        public int RequestTypeCode { get; set; }
    }
}
