namespace Models.Recruitment
{
    /// <summary>
    /// The DepartmentApproval of a job offer request.
    /// </summary>
    public enum OfferStatus
    {
        CandidateApproved = 1 // value not given by the first commit: the DepartmentApproval of an approved request
    }
}
