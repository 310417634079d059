/*
 * Serves a monthly transaction-authority report through the reporting REST service, and can add a
 * bar chart to it. The controller's shared configuration routes each report request to
 * MyResolverTransAuthMonthsStatistics.Resolve. Resolve loads the report definition from a file
 * under the application path. It then splits the query value into user codes, iption, authority
 * codes, a filter type and an optional language, and fetches per-month statistics from
 * TransactionAuthoritiesReportRepositoryNew. Filter type 1 binds those rows to the report. Filter
 * type 2 builds a graph from chart rows derived from them and inserts it into the report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using Models.Base;
using Telerik.Reporting;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using Models.AdminComm;
using BLL.Common;
using ERPWeb.Helper;
using System.Web.Http;
using Telerik.Reporting.Services;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ReportTransAuthMonthsServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Static, so every controller instance shares one configuration, and with it one
        /// file-based cache storage and one resolver instance.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance =
            new ReportServiceConfiguration()
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverTransAuthMonthsStatistics()
            };

        public ReportTransAuthMonthsServiceController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverTransAuthMonthsStatistics : IReportResolver
    {
        /// <summary>
        /// Throws UnauthorizedAccessException unless the fully resolved filename lies under the
        /// application path. When ApplicationPath is null or empty, the current directory is used
        /// as the base.
        /// </summary>
        private static void EnsureInsideApplicationPath(string filename)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            // The trailing separator stops a sibling folder from matching: with base "C:\app", the
            // prefix "C:\app\" accepts "C:\app\r.trdx" but rejects "C:\app2\r.trdx". The
            // comparison ignores case.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(filename).StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
        }

        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            // The report string has the form "<relative file>?<name>=<values>&...", and only the
            // part before the first '?' is used as the file name.
            string[] repParts = report.Split('?');
            string reportName = repParts[0];
            string filename = Path.Combine(CommonHelper.ApplicationPath, reportName);
            // Runs before the file is opened, so a name such as "..\x" that resolves outside the
            // base throws before any read.
            EnsureInsideApplicationPath(filename);
            Report rep;
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                rep = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(fs);
            }
            // Takes the value of the first query pair only. For "R.trdx?p=5,7,+2+3,+1" the value
            // is "5,7,+2+3,+1". That gives users "5,7,", iption 2, authorities "3," and filter 1.
            // A missing '?' or '=' throws IndexOutOfRangeException.
            string allParams = report.Split('?')[1].Split('&')[0].Split('=')[1];
            string strSelUserCode = allParams.Split('+')[0];
            int iption = Convert.ToInt32(allParams.Split('+')[1]);
            string strSelectedAuthorityCodeList = allParams.Split('+')[2];
            int iAuthTypeFilter = Convert.ToInt32(allParams.Split('+')[3]);
            Languages langCode;
            // With filter 1, the language comes from the file name containing "_AR". In any other
            // case it comes from a fifth '+' token equal to "AR", and that token must be present
            // or indexing throws.
            if (iAuthTypeFilter == 1)
            {
                langCode = filename.Contains("_AR") ? Languages.Arabic : Languages.English;
            }
            else
            {
                langCode = allParams.Split('+')[4] == "AR" ? Languages.Arabic : Languages.English;
            }

            string[] userCodes = strSelUserCode.Split(',');
            List<int> userCodeList = new List<int>();
            // The loop stops one element early, so the code list must end with a comma: "5,7,"
            // splits to ["5","7",""] and yields 5 and 7. Without the trailing comma the last code
            // is dropped.
            for (int i = 0; i < userCodes.Length - 1; i++)
            {
                userCodeList.Add(Convert.ToInt32(userCodes[i]));
            }

            string[] authCodes = strSelectedAuthorityCodeList.Split(',');
            List<int> authCodeList = new List<int>();
            for (int i = 0; i < authCodes.Length - 1; i++)
            {
                authCodeList.Add(Convert.ToInt32(authCodes[i]));
            }

            if (iAuthTypeFilter == 1)
            {
                // Filter type 1 binds the per-month rows straight to the report as its data
                // source.
                var transAuthByMonths = new TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, langCode).GetTransactionAuthStatisticsPerMonth(userCodeList, iption, authCodeList, 26);

                rep.DataSource = transAuthByMonths;
            }

            if (iAuthTypeFilter == 2)
            {
               var objRepo= new TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, langCode);
               var transAuthByMonths = objRepo.GetTransactionAuthStatisticsPerMonth(userCodeList, iption, authCodeList, 26);
                // The chart rows are computed by the repository from the already-fetched monthly
                // rows, so the data is not queried a second time.
                var transAuthByMonthsChart = objRepo.GetTransactionAuthStatisticMonthChart(transAuthByMonths);
                Telerik.Reporting.Graph graph = new Telerik.Reporting.Graph();
                graph.Name = "graph1";
                graph.Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(22), Telerik.Reporting.Drawing.Unit.Cm(8));
                graph.Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Cm(0));
                graph.DataSource = transAuthByMonthsChart;
                GraphGroup categoryGroup = new GraphGroup();
                categoryGroup.Name = "categoryGroup1";
                categoryGroup.Groupings.Add(new Grouping("=Fields.MonthName"));
                graph.CategoryGroups.Add(categoryGroup);
                GraphGroup seriesGroup = new GraphGroup();
                seriesGroup.Name = "seriesGroup1";
                // Category and series are both grouped on MonthName, so each month becomes its own
                // category and its own series group.
                seriesGroup.Groupings.Add(new Grouping("=Fields.MonthName"));
                graph.SeriesGroups.Add(seriesGroup);

                GraphAxis xAxis = new GraphAxis
                {
                    Name = "GraphAxis1",
                    Scale = new CategoryScale(),
                    Size = new Telerik.Reporting.Drawing.Unit(70.0d)
                };
                GraphAxis yAxis = new GraphAxis
                {
                    Name = "GraphAxis2",
                    Scale = new NumericalScale(),
                    Size = new Telerik.Reporting.Drawing.Unit(70.0d)
                };
                var coordSystem = new CartesianCoordinateSystem();
                coordSystem.Name = "cartesianCoordinateSystem1";
                coordSystem.XAxis = xAxis;
                coordSystem.YAxis = yAxis;
                graph.CoordinateSystems.Add(coordSystem);

                BarSeries series1 = new BarSeries();
                series1.CategoryGroup = categoryGroup;
                series1.CoordinateSystem = coordSystem;
                series1.SeriesGroup = seriesGroup;
                // Bar height is the MonthCount field of each chart row.
                series1.Y = "=Fields.MonthCount";
                series1.DataPointLabelAlignment = BarDataPointLabelAlignment.Center;
                series1.ColorPalette = new Telerik.Reporting.Drawing.ColorPalette(Color.Blue);
                series1.DataPointLabelOffset = Telerik.Reporting.Drawing.Unit.FromPixels(100.0, Telerik.Reporting.Drawing.UnitType.Pixel);
                series1.ArrangeByAxis = new GraphAxis();
                series1.ArrangeByAxis.Size = new Telerik.Reporting.Drawing.Unit(20.0d);
                graph.Series.Add(series1);
                graph.Legend.Style.Visible = false;

                // The graph is added to the report's third top-level item, so the loaded template
                // needs at least three items or this throws.
                rep.Items[2].Items.Add(graph);
            }


            // Wraps the in-memory, modified report instance. With a filter value other than 1 or
            // 2, the template is returned with neither data source nor graph.
            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = rep
            };
        }
    }
}
