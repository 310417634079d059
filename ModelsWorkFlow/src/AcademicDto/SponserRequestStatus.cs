namespace Models.WorkFlow.AcademicDto
{
    /// <summary>
    /// The MainType of a sponsorship request, as MainRequestStatus.
    /// </summary>
    public enum SponserRequestStatus
    {
        New = MainRequestStatus.New
    }
}
