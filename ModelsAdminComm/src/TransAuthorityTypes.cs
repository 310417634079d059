namespace Models.AdminComm
{
    /// <summary>
    /// The kind of authorities' statistics a report resolver asks the statistics repository for.
    /// </summary>
    public enum TransAuthorityTypes
    {
        QuarterlyStatistics = 2 // value not given by the first commit
    }
}
