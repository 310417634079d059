namespace Models.Dashboard
{
    /// <summary>
    /// A chart of the general dashboard (table DashboardCharts): its kind, its titles, the action that draws it and its Google chart options.
    /// </summary>
    public class DashboardChartModel
    {
        public int DashboardChartCode { get; set; }
        public string PackageName { get; set; }
        public int ChartType { get; set; }
        public int DashboardCategoryCode { get; set; }
        public string ChartTitleEn { get; set; }
        public string ChartTitleAr { get; set; }
        public int Sequence { get; set; }
        public bool IsMain { get; set; }
        public string AreaName { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        public string Options { get; set; }
        public string ResourceKeys { get; set; }
        public int? SecurityPrivilegeID { get; set; }
        public bool IsVisable { get; set; }
        public int BootstrapColumnsCount { get; set; }
    }
}
