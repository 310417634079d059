using System.Collections.Generic;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The job offer part of a master request: the offer of a recruitment job to a candidate (a
    /// foreigner user) with its parameter values.
    /// </summary>
    public class JobOfferRequestModel
    {
        public int? JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public int ForeignerUserCode { get; set; }
        public string ForeignerName { get; set; }
        public string ForeignerArabic_Name { get; set; }
        public string ForeignerPhoneNumber { get; set; }
        public string ForeignerEmail { get; set; }
        public string IdentityNumber { get; set; }
        public byte NationalityCode { get; set; }
        public int CountryCode { get; set; }
        public string SectionCode { get; set; }
        public List<WFJobOfferDetailModel> JobOfferDetails { get; set; }
    }
}
