/*
 * Serves a transaction-authority statistics report for a month range within one year, and can add
 * a three-series bar chart to it. The controller's shared configuration hands each request to
 * MyResolverTransAuthStatistics.Resolve. Resolve first checks that the report file lies under the
 * application path, then deserializes it. The language is taken from the file name. Resolve parses
 * six '+'-separated query tokens and turns year, start month and end month into a date range. It
 * queries TransactionAuthoritiesReportRepositoryNew and always binds the result to the report.
 * With filter type 2, the same rows also feed a graph placed in the report's third item.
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
    public class ReportTransAuthStatisticsServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Static and shared by all controller instances, so one resolver and one file storage
        /// serve every request.
        /// </summary>
        static readonly ReportServiceConfiguration ConfigurationInstance =
            new ReportServiceConfiguration()
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverTransAuthStatistics()
            };

        public ReportTransAuthStatisticsServiceController()
        {
            this.ReportServiceConfiguration = ConfigurationInstance;
        }
    }

    public class MyResolverTransAuthStatistics : IReportResolver
    {
        /// <summary>
        /// Rejects any filename whose full path lies outside the application path, which falls back
        /// to the current directory when null or empty. Example: with base "D:\site",
        /// "D:\site\..\x.trdx" resolves to "D:\x.trdx" and throws.
        /// </summary>
        private static void EnsureInsideApplicationPath(string filename)
        {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            // The separator is appended so that "D:\site2\..." cannot pass as being inside
            // "D:\site".
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(filename).StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new UnauthorizedAccessException();
            }
        }

        /// <summary>
        /// The input is "&lt;relative report file&gt;?&lt;name&gt;=&lt;value&gt;&amp;...". Only the
        /// first query pair's value is parsed, and it must hold at least six '+'-separated tokens.
        /// </summary>
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            string[] repParts = report.Split('?');
            string reportName = repParts[0];
            string filename = Path.Combine(CommonHelper.ApplicationPath, reportName);
            EnsureInsideApplicationPath(filename);
            Report rep;
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                rep = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(fs);
            }
            // Any file name containing "_AR" selects Arabic data from the repository, and every
            // other name selects English.
            var langCode = filename.Contains("_AR") ? Languages.Arabic : Languages.English;
            // Example value "4,9,+Y+3+5+2,6,+2": users "4,9,", iYear Y, start month 3, end month
            // 5, authorities "2,6," and filter 2. Any non-numeric token makes Convert.ToInt32
            // throw FormatException.
            var allParams = report.Split('?')[1].Split('&')[0].Split('=')[1];
            string strSelUserCode = allParams.Split('+')[0];
            int iYear = Convert.ToInt32(allParams.Split('+')[1]);
            int iMonth = Convert.ToInt32(allParams.Split('+')[2]);
            int iMonthLimit = Convert.ToInt32(allParams.Split('+')[3]);
            string strSelectedAuthorityCodeList = allParams.Split('+')[4];
            int iAuthTypeFilter = Convert.ToInt32(allParams.Split('+')[5]);

            string[] userCodes = strSelUserCode.Split(',');
            List<int> userCodeList = new List<int>();
            // The last split element is skipped, so the lists rely on a trailing comma. "4,9,"
            // yields 4 and 9, and an empty string yields an empty list.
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

            // The range runs from the first day of iMonth to the last day of iMonthLimit in the
            // same year. For months 3 and 5 that is the 1st of March to the 31st of May. Month 2
            // ends on the 28th or 29th depending on iYear.
            DateTime minDate = new DateTime(iYear, iMonth, 1);
            // Month values outside 1 to 12 make DaysInMonth or the DateTime constructor throw
            // ArgumentOutOfRangeException. An end month before the start month yields a maxDate
            // earlier than minDate.
            int daysInMonth = DateTime.DaysInMonth(iYear, iMonthLimit);
            DateTime maxDate = new DateTime(iYear, iMonthLimit, daysInMonth);

            // The trailing 26 is passed unchanged, in the same way the monthly report passes it.
            var transAuthorByStates = new TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, langCode).GetTransactionsStaticsReport(userCodeList, minDate, maxDate, authCodeList , 26);

            // Bound for every filter type, so the table always shows data. The chart below is
            // added only for filter 2.
            rep.DataSource = transAuthorByStates;

            if (iAuthTypeFilter == 2)
            {
                //get charts
                Telerik.Reporting.Graph graph = new Telerik.Reporting.Graph
                {
                    Name = "graph1",
                    Size = new Telerik.Reporting.Drawing.SizeU(Telerik.Reporting.Drawing.Unit.Cm(22), Telerik.Reporting.Drawing.Unit.Cm(8)),
                    Location = new Telerik.Reporting.Drawing.PointU(Telerik.Reporting.Drawing.Unit.Cm(0), Telerik.Reporting.Drawing.Unit.Cm(0)),
                    DataSource = transAuthorByStates
                };
                GraphGroup categoryGroup = new GraphGroup
                {
                    Name = "categoryGroup1"
                };
                categoryGroup.Groupings.Add(new Grouping("=Fields.AuthorityShortName"));
                graph.CategoryGroups.Add(categoryGroup);
                GraphGroup seriesGroup = new GraphGroup
                {
                    Name = "seriesGroup1"
                };
                // Both groupings use AuthorityShortName, so each authority gets its own category
                // on the x-axis and its own series group.
                seriesGroup.Groupings.Add(new Grouping("=Fields.AuthorityShortName"));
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
                var coordSystem = new CartesianCoordinateSystem
                {
                    Name = "cartesianCoordinateSystem1",
                    XAxis = xAxis,
                    YAxis = yAxis
                };
                graph.CoordinateSystems.Add(coordSystem);

                //Transactions
                BarSeries series1 = new BarSeries
                {
                    CategoryGroup = categoryGroup,
                    CoordinateSystem = coordSystem,
                    SeriesGroup = seriesGroup,
                    Y = "=Sum(Fields.TransactionsCount + Fields.TransactionsExportCount)",
                    DataPointLabelAlignment = BarDataPointLabelAlignment.Center,
                    ColorPalette = new Telerik.Reporting.Drawing.ColorPalette(Color.Blue),
                };
                graph.Series.Add(series1);

                //Pending
                BarSeries series2 = new BarSeries
                {
                    CategoryGroup = categoryGroup,
                    CoordinateSystem = coordSystem,
                    SeriesGroup = seriesGroup,
                    Y = "=Sum(Fields.TransactionsPendingCount + Fields.TransactionsExportPendingCount)",
                    DataPointLabelAlignment = BarDataPointLabelAlignment.Center,
                    ColorPalette = new Telerik.Reporting.Drawing.ColorPalette(Color.Red)
                };
                graph.Series.Add(series2);

                //Finished
                BarSeries series3 = new BarSeries
                {
                    CategoryGroup = categoryGroup,
                    CoordinateSystem = coordSystem,
                    SeriesGroup = seriesGroup,
                    Y = "=Sum(Fields.TransactionsFinishedCount + Fields.TransactionsExportFinishedCount)",
                    DataPointLabelAlignment = BarDataPointLabelAlignment.Center,
                    ColorPalette = new Telerik.Reporting.Drawing.ColorPalette(Color.BurlyWood)
                };
                graph.Series.Add(series3);

                graph.Legend.Style.Visible = false;

                // The graph goes into the template's third top-level item, which must exist or
                // indexing throws.
                rep.Items[2].Items.Add(graph);
            }



            // Returns the deserialized report as modified in memory, with its data source set and,
            // for filter 2, the added graph.
            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = rep
            };
        }
    }
}
