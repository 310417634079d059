using System.Collections.Generic;

namespace Models.Dashboard
{
    /// <summary>
    /// A category of the general dashboard (table DashboardCategories) with its labels and charts.
    /// </summary>
    public class GoogleDashboardCategoryModel
    {
        public int DashboardCategoryCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsVisable { get; set; }
        public List<DashboardCategoryLabelModel> Labels { get; set; }
        public List<DashboardChartModel> Charts { get; set; }
    }
}
