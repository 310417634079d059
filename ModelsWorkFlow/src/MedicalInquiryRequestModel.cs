using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// The medical inquiry part of a master request: the period it covers.
    /// </summary>
    public class MedicalInquiryRequestModel
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public string FromDateHijri { get; set; }
        public string ToDateHijri { get; set; }
    }
}
