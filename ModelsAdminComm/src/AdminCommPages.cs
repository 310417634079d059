namespace Models.AdminComm
{
    /// <summary>
    /// Privilege ids of the correspondence statistics report pages. The report pages check 2217
    /// (authority statistics), 2218 (by month) and 2219 (tracking); the quarterly and half-yearly
    /// pages follow them.
    /// </summary>
    public enum AdminCommPages
    {
        ReportTransAuthStatisticsQuarterly = 2220,
        ReportTransAuthStatisticsSemiAnnually = 2221
    }
}
