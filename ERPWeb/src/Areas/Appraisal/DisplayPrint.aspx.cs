/*
 * Streams a Crystal report to the browser as a PDF on the page's first load. GetReportDocument
 * works out which .rpt file to use from the query string. It may first swap in a report name
 * stored for an evaluation category, then prefer a language subfolder and the branch's custom
 * folder, and finally fall back to the general report folder. IsInsideFolder keeps the resolved
 * path under the report root. Page_Load exports the report, disposes it, and copies the PDF bytes
 * to the response in chunks.
 */
using ERPWeb.Helper;
using DALTATOWeb.Helper;
using System;
using System.IO;
using System.Web;
using Models.Base;
using BLL.Dashboard.Appraisal;

namespace ERPWeb.Areas.Appraisal
{
    public partial class DisplayPrint : System.Web.UI.Page
    {
        protected void Page_Init(object sender, EventArgs e)
        {

        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the whole export, so only the initial request produces a PDF.
            if (!IsPostBack)
            {

                CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc;

                Stream stream;

                rptDoc = GetReportDocument();



                stream = rptDoc.ExportToStream(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat);

                // The stream is rewound so the copy loop below reads the PDF from its first byte.
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                rptDoc.Close();

                rptDoc.Dispose();

                Response.Clear();

                int bytesToRead = 1024; byte[] buffer; buffer = new Byte[bytesToRead];

                // With buffering off and a Flush after each write, every 1024-byte chunk is sent
                // as soon as it is read, not gathered into one response.
                this.Context.Response.Buffer = false;

                int bytesRead;

                // Read returns 0 at end of stream, which ends the loop. Chunks read after the
                // client disconnects are discarded.
                while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) > 0)
                {

                    if (this.Context.Response.IsClientConnected)
                    {

                        this.Context.Response.ContentType = "application/pdf";

                        this.Context.Response.OutputStream.Write(buffer, 0, bytesRead);

                        this.Context.Response.Flush();

                    }

                }



            }
        }
        protected CrystalDecisions.CrystalReports.Engine.ReportDocument GetReportDocument()
        {
            var reportName = Request.QueryString["ReportName"];
            var selectionFormula = Request.QueryString["SelectionFormula"];

            //detect report name from database
            if (reportName == "PerformanceFinalAppraisalReport.rpt")
            {
                // Arabic is the default language when LangId is absent or empty.
                var langId = Languages.Arabic;
                if (!string.IsNullOrEmpty(Request.QueryString["LangId"]))
                {
                    langId = (Languages)Convert.ToInt32(Request.QueryString["LangId"]);
                }
                // The formula is split on the literal "and", and the category id is taken after
                // the first "=". For example, "Field=5 and Other=2" gives "Field=5 " and then " 5
                // ", which converts to 5. A missing formula or one without "=" throws here.
                string[] strLst = selectionFormula.Split(new string[] { "and" }, StringSplitOptions.None);
                string strCategoryId = strLst[0].Split('=')[1];
                int categoryId = Convert.ToInt32(strCategoryId);
                var reportRepo = new EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, langId);
                var reportDbName = reportRepo.GetReportName(categoryId);
                // An empty stored name keeps the requested report name.
                if (!string.IsNullOrEmpty(reportDbName))
                {
                    reportName = reportDbName;
                }
            }

            // Any LangId other than Arabic tries the English folder. The language prefix is added
            // only if that file exists in the branch's custom folder.
            if (!string.IsNullOrEmpty(Request.QueryString["LangId"]))
            {
                if (Convert.ToInt32(Request.QueryString["LangId"]) == Convert.ToInt32(Languages.Arabic))
                {
                    var langpath = @"Areas/Appraisal/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/" + "Arabic" + @"/" + reportName;
                    if (File.Exists(Path.Combine(HttpContext.Current.Server.MapPath("~/"), langpath)))
                    {
                        reportName = "Arabic/" + reportName;
                    }
                }
                else
                {
                    var langpath = @"Areas/Appraisal/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/" + "English" + @"/" + reportName;
                    if (File.Exists(Path.Combine(HttpContext.Current.Server.MapPath("~/"), langpath)))
                    {
                        reportName = "English/" + reportName;
                    }
                }
            }

            // check if there folder for custom report and path not correct for custom reports then load from general report
            var rptRoot = Path.Combine(HttpContext.Current.Server.MapPath("~/"), @"Areas/Appraisal/Reports/Rpt/");
            var customRoot = Path.Combine(HttpContext.Current.Server.MapPath("~/"), @"Areas/Appraisal/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/");
            var customPath = @"Areas/Appraisal/Reports/Rpt/Custom/" + CommonHelper.SelectedBranch.DatabaseName + "/" + reportName;
            var path = Path.Combine(HttpContext.Current.Server.MapPath("~/"), customPath);

            // The custom file is used only if it exists and resolves inside this branch's custom
            // root. Otherwise the same name is looked up in the general folder.
            if (!File.Exists(path) || !IsInsideFolder(path, customRoot))
            {
                customPath = @"Areas/Appraisal/Reports/Rpt/" + reportName;
                path = Path.Combine(HttpContext.Current.Server.MapPath("~/"), customPath);
            }

            // The custom root lies under rptRoot, so both outcomes are checked here, and a name
            // such as "../x.rpt" that resolves outside gives a 404.
            if (!IsInsideFolder(path, rptRoot))
            {
                throw new HttpException(404, "Report not found.");
            }

            var formulaFieldModel = new FormulaFieldModel();

            // The values are wrapped in single quotes so they are passed as quoted strings.
            formulaFieldModel.Company = "'" + CommonHelper.BranchNameAr + "'";
            formulaFieldModel.UserName = "'" + CommonHelper.CurrentUser.UserName + "'";

            CrystalDecisions.CrystalReports.Engine.ReportDocument rptDoc = CrystalReportHelper.ConfigureCrystalReport(path, selectionFormula, formulaFieldModel);
            return rptDoc;

        }

        private static bool IsInsideFolder(string path, string baseFolder)
        {
            // Both paths are made absolute, and one separator is appended to the base. This stops
            // "Rpt2\a.rpt" from matching the base "Rpt"; the comparison ignores case.
            var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }
    }
}
