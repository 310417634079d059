/*
 * Filters health certificates by type and by an expiry date range, where either bound may be left
 * out, with a group flag.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class HealthCertificateRequestSaveGridViewModel
    {
        public int? HealthCertificateTypeCode { get; set; }
        public DateTime? ExpireDateFrom { get; set; }
        public DateTime? ExpireDateTo { get; set; }
        public bool IsGroup { get; set; }
    }
}
