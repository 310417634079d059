namespace DALTATO.Utilities
{
    /// <summary>
    /// The print forms a request screen can print (the value of its ...PrintReportForm parameter).
    /// </summary>
    public enum DocumentPrintingReports
    {
        WFNewHireRequestModel = 1 // value not given by the first commit
    }
}
