namespace BLL.Dashboard.GoogleDashboard
{
    /// <summary>
    /// The kind of a general dashboard chart (DashboardCharts.ChartType).
    /// </summary>
    public enum GoogleDashboardChartType
    {
        PieChart = 1,
        HorizontalBarChart = 2,
        VerticalColumnChart = 3
    }
}
