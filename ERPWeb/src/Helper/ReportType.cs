namespace ERPWeb.Helper
{
    /// <summary>
    /// The print form a request's report uses, as set in the configuration (e.g. WFNewHirePrintReportForm).
    /// </summary>
    public enum ReportType
    {
        Standard = 1
    }
}
