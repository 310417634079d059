namespace Models.Recruitment
{
    /// <summary>
    /// The values a job offer (to the candidate) mail template can show.
    /// </summary>
    public class SendOfferForCndidateFields
    {
        public string CandidateName { get; set; }
        public string CandidateNameAr { get; set; }
        public string RecruitmentJobNameEn { get; set; }
        public string RecruitmentJobNameAr { get; set; }
    }
}
