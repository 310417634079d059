/*
 * Streams a Crystal Reports document to the browser as a PDF. On the first load the page resolves
 * the report named in the query string inside the area's Reports folder. It then configures the
 * report with the query-string selection formula and the current user's details, exports it, and
 * copies the result to the response in 1 KB chunks.
 */
using System;
using System.IO;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using FormulaFieldModel = DALTATOWeb.Helper.FormulaFieldModel;
using CrystalReportHelper = ERPWeb.Helper.CrystalReportHelper;
using CommonHelper = ERPWeb.Helper.CommonHelper;


namespace ERPWeb.Areas.WFAcademic
{
    public class DisplayPrint : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        #region Crystal Report
        private void Page_Init(object sender, EventArgs e)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                ReportDocument rd = GetReportDocument();
                Stream stream = rd.ExportToStream(ExportFormatType.PortableDocFormat);
                stream.Seek(0, SeekOrigin.Begin);
                // The document is released right after export; from here on only the exported
                // stream is read.
                rd.Close();
                rd.Dispose();
                Response.Clear();
                // With buffering off, each Flush sends its chunk to the client at once rather than
                // collecting the whole file in the response buffer.
                Context.Response.Buffer = false;
                byte[] buffer = new byte[1024];
                int bytesRead;
                // Reads until Read returns 0; a 2,500-byte PDF arrives as 1,024, 1,024 and 452
                // bytes.
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    // After the client disconnects, the remaining chunks are still read from the
                    // stream but no longer written.
                    if (Context.Response.IsClientConnected)
                    {
                        Context.Response.ContentType = "application/pdf";
                        Context.Response.OutputStream.Write(buffer, 0, bytesRead);
                        Context.Response.Flush();
                    }
                }
            }
        }
        private ReportDocument GetReportDocument()
        {
            string reportName = Request.QueryString["ReportName"];
            string selectionFormula = Request.QueryString["SelectionFormula"];
            string reportFolderPath = GetReportFilePath(reportName);
            FormulaFieldModel formulaFieldModel = new FormulaFieldModel();
            // Company and user name are wrapped in single quotes to form string literals for the
            // report's formula fields; the user code is passed unquoted.
            formulaFieldModel.Company = "'" + CommonHelper.BranchNameAr + "'";
            formulaFieldModel.UserName = "'" + CommonHelper.CurrentUser.UserName + "'";
            formulaFieldModel.SecurityUserLogin = CommonHelper.CurrentUser.UserCode;
            return CrystalReportHelper
                .ConfigureCrystalReport(reportFolderPath,
                                        selectionFormula,
                                        formulaFieldModel,
                                        "",
                                        "",
                                        false,
                                        false,
                                        true);
        }

        private static string GetReportFilePath(string reportName)
        {
            string reportsFolder = Path.GetFullPath(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/"), "Areas/WFAcademic/Reports/"));
            string reportFilePath = Path.GetFullPath(Path.Combine(reportsFolder, reportName));
            // GetFullPath resolves segments such as .., so a name that leads outside the Reports
            // folder no longer starts with its path and yields a 404; a missing ReportName makes
            // Path.Combine throw first.
            if (!reportFilePath.StartsWith(reportsFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new System.Web.HttpException(404, "Report not found.");
            }
            return reportFilePath;
        }
        #endregion
    }
}
