using System.Linq;
using Models.Dashboard.Resources;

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

        /// <summary>
        /// The texts of ResourceKeys (keys of GoogleDashboardRes, comma separated) in the reader's
        /// language, to be put into Options' placeholders ({0}, {1}, ...); a key without a text stays
        /// as it is. Null without keys.
        /// </summary>
        public string[] ResourcesArray => string.IsNullOrWhiteSpace(ResourceKeys)
            ? null
            : ResourceKeys.Split(',').Select(key => key.Trim()).Select(key => GoogleDashboardRes.ResourceManager.GetString(key, GoogleDashboardRes.Culture) ?? key).ToArray();
    }
}
