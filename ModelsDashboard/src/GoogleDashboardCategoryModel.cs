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

        /// <summary>
        /// The location (0: all), year and month the category's charts are drawn for.
        /// </summary>
        public byte LocationCode { get; private set; }
        public int Year { get; private set; }
        public int Month { get; private set; }

        public void SetLocationYearMonth(byte locationCode, int year, int month)
        {
            LocationCode = locationCode;
            Year = year;
            Month = month;
        }
    }
}
