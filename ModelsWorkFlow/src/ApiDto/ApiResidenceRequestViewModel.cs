/*
 * Residence request data as a screen posts it: the residence type and its expiry date, up to five
 * fees as text, an optional payment number, an optional group name and number, and the IsGroup,
 * LastLoop and IsSaveOther flags as sent.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    public class ApiResidenceRequestViewModel
    {
        public int ResidenceTypeCode { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
        public string Fee1 { get; set; }
        public string Fee2 { get; set; }
        public string Fee3 { get; set; }
        public string Fee4 { get; set; }
        public string Fee5 { get; set; }
        public int? PaymentNo { get; set; }
        public string GroupName { get; set; }
        public int? GroupNo { get; set; }
        public bool IsGroup { get; set; }
        public bool LastLoop { get; set; }
        public bool IsSaveOther { get; set; }
    }
}
