/*
 * Links one section entry to a casual request through that request's code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_CasualRequestSection
    {
        public int CasualRequestSectionId { get; set; }
        public int CasualRequestCode { get; set; }
    }
}
