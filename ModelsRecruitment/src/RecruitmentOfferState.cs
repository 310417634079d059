namespace Models.Recruitment
{
    /// <summary>
    /// The OfferStatus of a job offer (Rec_JobOffer).
    /// </summary>
    public enum RecruitmentOfferState
    {
        CandidateOffer = 1, // value not given by the first commit
        OfferClosed = 2, // value not given by the first commit
        Rejected = 3 // value not given by the first commit
    }
}
