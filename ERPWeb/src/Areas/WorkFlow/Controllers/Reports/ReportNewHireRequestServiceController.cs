/*
 * Serves the new-hire request report through a Telerik web-API controller whose resolver takes
 * '<relative .trdx path>?<condition>' with an optional '$' suffix. The resolver loads the layout
 * from inside the application folder and points its SQL source at the branch connection. When a
 * condition is present, it swaps that source for a DataTable holding the rows of the code after
 * '='. A '$' also makes it visit the layout's second-level items and load each sub-report from the
 * main report's folder. Each sub-report is bound either to the employee photo model or to the same
 * filtered rows.
 */
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Common;
using Models.WorkFlow;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using Telerik.Reporting;
using Telerik.Reporting.Cache.File;
using Telerik.Reporting.Services;
using Telerik.Reporting.XmlSerialization;

namespace ERPWeb.Areas.WorkFlow.Controllers.Reports
{
    public class ReportNewHireRequestServiceController : Telerik.Reporting.Services.WebApi.ReportsControllerBase
    {
        /// <summary>
        /// Built once per process and reused by every controller instance; MyResolver does all the
        /// report building.
        /// </summary>
        static readonly ReportServiceConfiguration configurationInstance
           = new ReportServiceConfiguration
           {
               HostAppId = "Html5DemoApp",
               Storage = new FileStorage(),
               ReportResolver = new MyResolver()
           };

        public ReportNewHireRequestServiceController()
        {
            this.ReportServiceConfiguration = configurationInstance;
        }

    }

    public class MyResolver : Telerik.Reporting.Services.Engine.IReportResolver
    {
        

        /// <summary>
        /// With 'R/NewHire.trdx?code=12$1', filePath becomes 'R/NewHire.trdx', defaultCondition
        /// 'code=12' and hasConditions true. Without a '?', the condition stays empty and the
        /// layout keeps its own SQL query, with only the connection string changed.
        /// </summary>
        public Telerik.Reporting.ReportSource Resolve(string report)
        {
            string filePath = report;
            var defaultCondition = string.Empty;
            bool hasConditions = false;

            if (filePath.Contains("?"))
            {
                filePath = report.Split('?')[0];
                defaultCondition = report.Split('?')[1];
            }

                        

            // Text after the first '$' is dropped; the '$' being present is what turns on
            // sub-report binding.
            if (defaultCondition.Contains("$"))
            {
                defaultCondition = defaultCondition.Split('$')[0];
                hasConditions = true;
            }

            Telerik.Reporting.Report r;
            using (FileStream stream = new FileStream(GetContainedPath(filePath), FileMode.Open, FileAccess.Read))
            {
                r = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(stream);
            }
           
            ((Telerik.Reporting.SqlDataSource)r.DataSource).ConnectionString = CommonHelper.BranchAppConnection;

            // The layout's SqlDataSource is replaced by a DataTable filled right now, so the
            // report does not run its own query. The cast above throws InvalidCastException if the
            // layout's source is not a SqlDataSource.
            if (!string.IsNullOrEmpty(defaultCondition))
            {            
                string strcommnd = ((Telerik.Reporting.SqlDataSource)r.DataSource).SelectCommand;
                r.DataSource = GetRequestRows(strcommnd, defaultCondition);
            }
                      

            if (hasConditions)
            {
                try
                {   
                    // Only items one level below the report's top-level items are scanned, so
                    // deeper sub-reports keep the source the layout gives them. Sub-reports are
                    // recognized by the simple type name 'SubReport'.
                    for (var i = 0; i < r.Items.Count; i++)
                    {
                        if (r.Items[i].Items.Count > 0)
                        {
                            for (var j = 0; j < r.Items[i].Items.Count; j++)
                            {
                                if (r.Items[i].Items[j].GetType().Name == "SubReport")
                                {
                                    var trdxReportName = ((Telerik.Reporting.UriReportSource)((Telerik.Reporting.SubReport)r.Items[i].Items[j]).ReportSource).Uri;
                                    // strName is the last '/' segment of filePath, e.g.
                                    // 'NewHire.trdx' for 'R/NewHire.trdx'; replacing it with a
                                    // sub-report Uri such as 'Child.trdx' yields 'R/Child.trdx'.
                                    // Replace changes every occurrence of that text in the path,
                                    // not just the last one.
                                    var strName = filePath.Split('/')[filePath.Split('/').Length - 1].ToString();
                                    ((Telerik.Reporting.UriReportSource)((Telerik.Reporting.SubReport)r.Items[i].Items[j]).ReportSource).Uri = filePath.Replace(strName, trdxReportName);

                                    Telerik.Reporting.Report r2;
                                    using (FileStream stream = new FileStream(System.IO.Path.Combine(CommonHelper.ApplicationPath, ((Telerik.Reporting.UriReportSource)((Telerik.Reporting.SubReport)r.Items[i].Items[j]).ReportSource).Uri), FileMode.Open, FileAccess.Read))
                                    {
                                        r2 = (Telerik.Reporting.Report)new ReportXmlSerializer().Deserialize(stream);
                                    }

                                    // The photo sub-report, matched by its exact file name, is
                                    // bound to a model instead of SQL rows. Its code is the
                                    // integer after the first '=' in the condition, and the
                                    // repository is always English.
                                    if (trdxReportName == "ReportNewHireRequestPhoto.trdx")
                                    {
                                        var reportModelModel = new ReportNewHireRequestModel();
                                        Int32 newHireRequestCode = Convert.ToInt32(defaultCondition.Split('=')[1]);

                                        reportModelModel = new ReportNewHireRequestRepository(CommonHelper.BranchAppConnection, Languages.English).GetNewHireImageReport(newHireRequestCode);
                                        // The photo file is only read when the model names one.
                                        if (!string.IsNullOrEmpty(reportModelModel.EmployeeImage))
                                            GetEmployeeImage(reportModelModel);

                                        r2.DataSource = reportModelModel;
                                    }
                                    else
                                    {
                                        ((Telerik.Reporting.SqlDataSource)r2.DataSource).ConnectionString = CommonHelper.BranchAppConnection;

                                        // A string like '?$1' leaves defaultCondition empty while
                                        // hasConditions is true; this check then leaves the
                                        // sub-report on its own query with only the connection
                                        // changed.
                                        if (!string.IsNullOrEmpty(defaultCondition))
                                        {
                                            string strcommnd = ((Telerik.Reporting.SqlDataSource)r2.DataSource).SelectCommand;
                                            r2.DataSource = GetRequestRows(strcommnd, defaultCondition);
                                        }
                                    }

                                    //set subreport source
                                    ((Telerik.Reporting.SubReport)r.Items[i].Items[j]).ReportSource = r2;

                                }

                            }

                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }

            // Returns the built document itself; sub-reports processed above already carry their
            // own data sources.
            return new Telerik.Reporting.InstanceReportSource
            {
                ReportDocument = r
            };
        }

        /// <summary>
        /// Adds a separator to the root only when it is missing, so 'C:\App' and 'C:\App\' both
        /// become 'C:\App\'. A relative path that resolves outside that root, such as '..\x.trdx',
        /// throws UnauthorizedAccessException.
        /// </summary>
        private static string GetContainedPath(string relativePath)
        {
            var root = System.IO.Path.GetFullPath(CommonHelper.ApplicationPath);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            var fullPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, relativePath));
            if (!fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new UnauthorizedAccessException();
            return fullPath;
        }

        // The condition names one new hire request ("where [WF_NewHireRequest].NewHireRequestCode=<code>"): the layout's
        // command reads the rows of that code, passed as a parameter.
        private static System.Data.DataTable GetRequestRows(string selectCommand, string condition)
        {
            var rows = new System.Data.DataTable();
            // The WHERE clause is appended to the layout's command text, so that text must accept
            // a trailing WHERE. Fill opens and closes the connection itself.
            using (var connection = new System.Data.SqlClient.SqlConnection(CommonHelper.BranchAppConnection))
            using (var adapter = new System.Data.SqlClient.SqlDataAdapter(selectCommand + " where [WF_NewHireRequest].NewHireRequestCode = @NewHireRequestCode", connection))
            {
                // The code is passed as a parameter, not concatenated into the SQL; text after the
                // first '=' that is not an integer throws FormatException before any query runs.
                adapter.SelectCommand.Parameters.AddWithValue("@NewHireRequestCode", Convert.ToInt32(condition.Split('=')[1]));
                adapter.Fill(rows);
            }
            return rows;
        }

        private static void GetEmployeeImage(ReportNewHireRequestModel viewModel)
        {

            var logoFileName = viewModel.EmployeeImage;
            var strPath = System.Web.HttpContext.Current.Server.MapPath(string.Format("{0}/{1:000}/{2}", CommonHelper.SelectedBranch.WorkFlowFolder, 5, viewModel.NewHireRequestCode.ToString("0000000")));

            var Imageurl = System.IO.Path.Combine(System.IO.Path.Combine(strPath, "EmployeeImage"), logoFileName);

            if (File.Exists(Imageurl))
            {
                MemoryStream Ms = new MemoryStream(File.ReadAllBytes(Imageurl));
                Bitmap B = new Bitmap(System.Drawing.Image.FromStream(Ms), new System.Drawing.Size(150, 70));
                using (var outMs = new MemoryStream()) B.Save(outMs, System.Drawing.Imaging.ImageFormat.Png);
                ImageConverter IC = new ImageConverter();
                byte[] xByte = (byte[])IC.ConvertTo(B, typeof(byte[]));
                B.Dispose();
                Ms.Close();
                viewModel.EmployeeImageReport = xByte;
            }

        }

    }
}
