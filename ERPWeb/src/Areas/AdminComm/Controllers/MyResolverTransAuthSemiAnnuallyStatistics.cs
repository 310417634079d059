/*
 * Produces a Telerik statistics report for the semi-annual endpoint and follows the same steps as
 * MyResolverTransAuthQuarterlyStatistics. A static constructor creates one configuration, with
 * file storage and this resolver, that every controller instance shares. Resolve first confines
 * the requested file to the application folder and then deserializes it. It reads months, year,
 * employees, groups, export type and optionally a language from one '+'-joined query value, and
 * fetches the statistics. The rows are then bound for PDF, or a bar chart is built from them for
 * Chart.
 */
using BLL.Common;
using ERPWeb.Helper;
using Models.AdminComm;
using Models.Base;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.XmlSerialization;
using Telerik.Reporting.Services.Engine;
using Telerik.Reporting.Services.WebApi;
using System.IO;
using System.Collections.Generic;
using System;
using System.Drawing;
using System.Linq;
using static BLL.Base.CommonEnums;
using Telerik.Reporting.Services;



namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Report endpoint whose instances only attach the shared static configuration.
    /// </summary>
    public class RereportTransAuthSemiAnnuallyServiceController : ReportsControllerBase
    {
        /// <summary>
        /// Executes once before first use, so one resolver and one FileStorage serve every request.
        /// </summary>
        static RereportTransAuthSemiAnnuallyServiceController()
        {
            // Create the configuration for the report service.
            ConfigurationInstance = new ReportServiceConfiguration
            {
                HostAppId = "Html5DemoApp",
                Storage = new FileStorage(),
                ReportResolver = new MyResolverTransAuthSemiAnnuallyStatistics()
            };
        }

        public RereportTransAuthSemiAnnuallyServiceController()
        {
            // Use that configuration in the controller
            this.ReportServiceConfiguration = ConfigurationInstance;
        }

        private static readonly ReportServiceConfiguration ConfigurationInstance;
    }

    public class MyResolverTransAuthSemiAnnuallyStatistics : IReportResolver
    {
        /// <summary>
        /// The report string carries a relative file path, then after '?' a single query value such
        /// as "p=1,2,3,4,5,6,+Y+5,+2,+T" with '+' separating the fields.
        /// </summary>
        public ReportSource Resolve(string report)
        {
            var reportName = report.Split('?')[0];
            string reportPath = Path.Combine(CommonHelper.ApplicationPath, reportName);
            // Rejects paths outside the application folder before the file stream is opened.
            EnsureInsideApplicationPath(reportPath);

            Report rep;
            // Only the deserialized Report object outlives this block; the file handle is released
            // at its end.
            using (var fs = new FileStream(reportPath, System.IO.FileMode.Open, FileAccess.Read))
            {
                // Create a new report instance.
                rep = (Report)new ReportXmlSerializer().Deserialize(fs);
            }

            Models.Base.Languages language;
            // Takes the value of the first query pair regardless of its key; a missing '?', '&'
            // part or '=' makes the indexing throw.
            var dataFromRequest = report.Split('?')[1].Split('&')[0].Split('=')[1];
            var months = (dataFromRequest.Split('+')[0]);
            var year = Convert.ToInt32(dataFromRequest.Split('+')[1]);
            var employees = (dataFromRequest.Split('+')[2]);
            var groups = (dataFromRequest.Split('+')[3]);
            var exportTypeId = Convert.ToInt32(dataFromRequest.Split('+')[4]);
            // PDF picks Arabic when "_AR" appears in the path; any other type reads a sixth
            // segment and throws if it is missing.
            if (exportTypeId == (int)AdminCommExportType.PDF)
            {
                language = reportPath.Contains("_AR") ? Languages.Arabic : Languages.English;
            }
            else
            {
                language = dataFromRequest.Split('+')[5] == "AR" ? Languages.Arabic : Languages.English;
            }


            var monthslistStr = months.Split(',');
            var monthlist = new List<int>();


            // The final split element is skipped, so each list must end with a trailing comma:
            // "4,5," gives 4 and 5.
            for (int i = 0; i < monthslistStr.Length - 1; i++)
            {
                monthlist.Add(Convert.ToInt32(monthslistStr[i]));
            }


            var employeesListStr = employees.Split(',');
            var employeesList = new List<int>();


            for (int i = 0; i < employeesListStr.Length - 1; i++)
            {
                employeesList.Add(Convert.ToInt32(employeesListStr[i]));
            }


            var groupStr = groups.Split(',');
            var groupList = new List<int>();


            for (int i = 0; i < groupStr.Length - 1; i++)
            {
                groupList.Add(Convert.ToInt32(groupStr[i]));
            }
            // Sorting fixes the group order before the query; the chart step also uses the group
            // count.
            groupList.Sort();

            var TransAuthMonthlyRep = new TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, language);
            
            // Always passes the QuarterlyStatistics type code as the statistics kind.
            var TransAuthMonthlyInfo = TransAuthMonthlyRep.GetTransactionAuthStatisticsQuarterlyAndSemiAnnually(monthlist, year, employeesList, groupList, (int)TransAuthorityTypes.QuarterlyStatistics);
            // Rows are bound only for PDF; Chart gets its data through the graph instead.
            if (exportTypeId == (int)AdminCommExportType.PDF)
                rep.DataSource = TransAuthMonthlyInfo;
            if (exportTypeId == (int)AdminCommExportType.Chart)
            {
                int selectedGroupsCount = groupList.Count;
               // Converts the statistics into chart rows using the selected group count.
               var TransAuthMonthlyInfoNotEmpty= TransAuthMonthlyRep.GetTransactionAuthStatisticQuarterlyAndSemiAnnuallyChart(TransAuthMonthlyInfo, selectedGroupsCount);
                // Create a Graph report item
                Telerik.Reporting.Graph graph = new Telerik.Reporting.Graph
                {
                    Name = "graph1",
                    Size = new Telerik.Reporting.Drawing.SizeU(Unit.Cm(22), Unit.Cm(8)),
                    Location = new Telerik.Reporting.Drawing.PointU(Unit.Cm(0), Unit.Cm(0)),
                    DataSource = TransAuthMonthlyInfoNotEmpty
                };

                // Define a category group
                Telerik.Reporting.GraphGroup categoryGroup1 = new Telerik.Reporting.GraphGroup();
                categoryGroup1.Name = "categoryGroup1";
                // Grouping both categories and series by MonthName gives one bar and one series
                // per month.
                categoryGroup1.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.MonthName"));
                graph.CategoryGroups.Add(categoryGroup1);
                // Define a series group
                Telerik.Reporting.GraphGroup seriesGroup1 = new Telerik.Reporting.GraphGroup();
                seriesGroup1.Name = "seriesGroup1";
                seriesGroup1.Groupings.Add(new Telerik.Reporting.Grouping("=Fields.MonthName"));
                graph.SeriesGroups.Add(seriesGroup1);

                //Define Axises
                Telerik.Reporting.GraphAxis Xaxis = new Telerik.Reporting.GraphAxis();
                Xaxis.Name = "GraphAxis1";
                Xaxis.Scale = new Telerik.Reporting.CategoryScale();
                Xaxis.Size = new Unit(70);

                Telerik.Reporting.GraphAxis Yaxis = new Telerik.Reporting.GraphAxis();
                Yaxis.Name = "GraphAxis2";
                Yaxis.Scale = new Telerik.Reporting.NumericalScale();
                Yaxis.Size = new Unit(70);

                // Define a coordinate system
                Telerik.Reporting.CartesianCoordinateSystem cartesianCoordinateSystem =
                    new Telerik.Reporting.CartesianCoordinateSystem();
                cartesianCoordinateSystem.Name = "cartesianCoordinateSystem1";
                cartesianCoordinateSystem.XAxis = Xaxis;
                cartesianCoordinateSystem.YAxis = Yaxis;
                graph.CoordinateSystems.Add(cartesianCoordinateSystem);

                // Define a column series
                Telerik.Reporting.BarSeries columnSeries = new Telerik.Reporting.BarSeries();
                columnSeries.CategoryGroup = categoryGroup1;
                columnSeries.CoordinateSystem = cartesianCoordinateSystem;
                columnSeries.SeriesGroup = seriesGroup1;
                // Bar height is read from each row's MonthCount field.
                columnSeries.Y = "=Fields.MonthCount";
                columnSeries.DataPointLabelAlignment = BarDataPointLabelAlignment.Middle;
                columnSeries.ColorPalette = new Telerik.Reporting.Drawing.ColorPalette(Color.Blue);

                // Sets the label 100 pixels from its middle alignment.
                columnSeries.DataPointLabelOffset = Unit.FromPixels(100);
                columnSeries.ArrangeByAxis = new GraphAxis()
                {
                    Size = new Unit(20)
                };
                graph.Series.Add(columnSeries);

                graph.Legend.Style.Visible = false;

                // The definition must have at least three top-level items, with the graph going
                // inside the item at index 2; otherwise this line throws.
                rep.Items[2].Items.Add(graph);
            }

            // Returns the modified in-memory report so that the edits take effect.
            return new InstanceReportSource
            {
                ReportDocument = rep
            };
        }

        /// <summary>
        /// Normalizes the base folder and the candidate path to absolute form and requires the
        /// candidate to start with the base plus a separator, case-insensitively. An empty
        /// ApplicationPath falls back to the current directory, and a failed check throws
        /// UnauthorizedAccessException.
        /// </summary>
        private static void EnsureInsideApplicationPath(string reportPath)
        {
            var baseFolder = Path.GetFullPath(string.IsNullOrEmpty(CommonHelper.ApplicationPath) ? "." : CommonHelper.ApplicationPath);
            // Appending the separator keeps a sibling folder whose name starts with the base name
            // from passing the prefix test.
            var prefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(baseFolder, reportPath));
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException("The requested report is outside the application folder.");
        }
    }
}
