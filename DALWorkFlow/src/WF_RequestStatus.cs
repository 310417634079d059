/*
 * Status look-up with a name and an English name, referenced by the approval-status navigations of
 * requests and signatures.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_RequestStatus
    {
        public int RequestStatusCode { get; set; }
        public string RequestStatusName { get; set; }
        public string RequestStatusNameEn { get; set; }
    }
}
