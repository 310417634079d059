namespace Models.Dashboard
{
    /// <summary>
    /// What a Google chart partial draws: the element id, the chart options (JSON) and the data
    /// table (a header row of column labels, then one row a category).
    /// </summary>
    public class GoogleChartModel
    {
        public string GoogleChartId { get; set; }
        public string ChartOptions { get; set; }
        public object[][] ChartData { get; set; }
    }
}
