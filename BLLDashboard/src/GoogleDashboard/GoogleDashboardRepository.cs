/*
 * Loads dashboard layout metadata from the DashboardCategories, DashboardCategoriesLabels and
 * DashboardCharts tables with Dapper, using the connection string in
 * AppBranchProperties.BranchAppConnection. GetGoogleDashboardCategories returns every visible
 * category, each filled with its visible labels and charts flagged IsMain=1.
 * GetGoogleDashboardCategory returns one category filled with the visible labels and charts
 * flagged IsMain=0. Both fill charts through the private GetDashboardCharts, which opens its own
 * connection per call. GetDashboardChart looks up a single visible chart by its code. No state is
 * kept between calls.
 */
#region

using BLL.Base;
using Dapper;
using Models.Base;
using Models.Dashboard;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using DALTATOWeb.Helper;
#endregion

namespace BLL.Dashboard.GoogleDashboard
{
    public class GoogleDashboardRepository : BaseRepository
    {
        public GoogleDashboardRepository(string connectionString, Languages languageId)
            : base(connectionString, languageId)
        {
        }

        public List<GoogleDashboardCategoryModel> GetGoogleDashboardCategories()
        {

            // This empty list is replaced by the query result; Dapper yields no rows rather than
            // null, so a table with no visible categories gives an empty list.
            List<GoogleDashboardCategoryModel> categories = new List<GoogleDashboardCategoryModel>();
            using (IDbConnection db = new SqlConnection(AppBranchProperties.BranchAppConnection))
            {
               var query = new StringBuilder();
                query.AppendLine("SELECT [DashboardCategoryCode],[Name],[Arabic_Name],[IsVisable] FROM [dbo].[DashboardCategories] WHERE [IsVisable]=1");
                categories = db.Query<GoogleDashboardCategoryModel>(query.ToString()).ToList();

                // Each category costs one labels query on this connection plus one chart query on
                // a new connection inside GetDashboardCharts. With 3 visible categories the method
                // runs 1 + 3 × 2 = 7 queries.
                categories.ForEach(cat =>
                {
                    // The builder captured by the lambda is replaced so the category SQL is not
                    // carried into the labels query.
                    query = new StringBuilder();
                    // Only labels with IsMain=1 are loaded here, ordered by Sequence, and this
                    // query also reads IsShowYearMonth.
                    query.AppendLine("SELECT [DashboardCategoryLabelCode],[DashboardCategoryCode],[LabelEn],[LabelAr],[Sequence],[AreaName],[ControllerName],[ActionName],[SecurityPrivilegeID],[IsVisable],[IsShowYearMonth] FROM [dbo].[DashboardCategoriesLabels] WHERE [IsVisable]=1 AND [DashboardCategoryCode]=@dashboardCategoryCode AND [IsMain]=1 ORDER BY Sequence");
                    cat.Labels = db.Query<DashboardCategoryLabelModel>(query.ToString(), new { dashboardCategoryCode = cat.DashboardCategoryCode }).ToList();
                    cat.Charts = this.GetDashboardCharts(cat.DashboardCategoryCode);
                });
            }
            return categories;
        }

        /// <summary>
        /// isMain is written into the SQL as a literal; the list method relies on the default of 1
        /// and the single-category method passes 0.
        /// </summary>
        private List<DashboardChartModel> GetDashboardCharts(int dashboardCategoryCode,int isMain=1)
        {
            List<DashboardChartModel> charts = new List<DashboardChartModel>();
            using (IDbConnection db = new SqlConnection(AppBranchProperties.BranchAppConnection))
            {
                StringBuilder query = new StringBuilder();
                // This query reads PackageName, which the single-chart lookup below does not
                // select.
                query.AppendLine(String.Format("SELECT [DashboardChartCode],[PackageName],[ChartType],[DashboardCategoryCode],[ChartTitleEn],[ChartTitleAr],[Sequence],[IsMain],[AreaName],[ControllerName],[ActionName],[Options],[ResourceKeys],[SecurityPrivilegeID],[IsVisable],[BootstrapColumnsCount] FROM [dbo].[DashboardCharts] WHERE [DashboardCategoryCode]=@dashboardCategoryCode AND [IsMain]={0} AND [IsVisable]=1 ORDER BY Sequence", isMain));
                charts = db.Query<DashboardChartModel>(query.ToString(), new { dashboardCategoryCode = dashboardCategoryCode }).ToList();
            }
            return charts;
        }
        /// <summary>
        /// Returns null when no visible chart has this code, because QueryFirstOrDefault replaces
        /// the new instance created first.
        /// </summary>
        public DashboardChartModel GetDashboardChart(int dashboardChartCode)
        {
            DashboardChartModel chart = new DashboardChartModel();
            using (IDbConnection db = new SqlConnection(AppBranchProperties.BranchAppConnection))
            {
                StringBuilder query = new StringBuilder();
                query.AppendLine("SELECT [DashboardChartCode],[ChartType],[DashboardCategoryCode],[ChartTitleEn],[ChartTitleAr],[Sequence],[IsMain],[AreaName],[ControllerName],[ActionName],[Options],[ResourceKeys],[SecurityPrivilegeID],[IsVisable],[BootstrapColumnsCount] FROM [dbo].[DashboardCharts] WHERE [DashboardChartCode]=@dashboardChartCode AND [IsVisable]=1 ORDER BY Sequence");
                chart = db.QueryFirstOrDefault<DashboardChartModel>(query.ToString(), new { dashboardChartCode = dashboardChartCode });
            }

            return chart;
        }

        public GoogleDashboardCategoryModel GetGoogleDashboardCategory(int categoryCode)
        {
            GoogleDashboardCategoryModel cat = new GoogleDashboardCategoryModel();
            using (IDbConnection db = new SqlConnection(AppBranchProperties.BranchAppConnection))
            {
                var query = new StringBuilder();
                query.AppendLine(String.Format("SELECT [DashboardCategoryCode],[Name],[Arabic_Name],[IsVisable] FROM [dbo].[DashboardCategories] WHERE [DashboardCategoryCode]={0} AND[IsVisable]=1", categoryCode));
                // If the category is missing or hidden, cat becomes null and null is returned.
                cat = db.QueryFirstOrDefault<GoogleDashboardCategoryModel>(query.ToString());
                if (cat == null)
                    return null;
                query = new StringBuilder();
                // Labels here are those with IsMain=0, and IsShowYearMonth is not selected, so
                // that property keeps its default on these labels.
                query.AppendLine("SELECT [DashboardCategoryLabelCode],[DashboardCategoryCode],[LabelEn],[LabelAr],[Sequence],[AreaName],[ControllerName],[ActionName],[SecurityPrivilegeID],[IsVisable] FROM [dbo].[DashboardCategoriesLabels] WHERE [IsVisable]=1 AND [DashboardCategoryCode]=@dashboardCategoryCode AND [IsMain]=0 ORDER BY Sequence");
                cat.Labels = db.Query<DashboardCategoryLabelModel>(query.ToString(), new { dashboardCategoryCode = cat.DashboardCategoryCode }).ToList();
                // Passing 0 loads the charts flagged IsMain=0 instead of the main ones.
                cat.Charts = this.GetDashboardCharts(cat.DashboardCategoryCode, 0);
            }
            return cat;
        }
    }
}
