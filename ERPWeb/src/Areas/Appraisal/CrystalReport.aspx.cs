/*
 * A page that displays and exports Crystal reports named by the query string. On first load it
 * decrypts ReportName and SelectionFormula when IsEncrypt parses as true, then points the print
 * iframe at DisplayPrint.aspx with them and LangId. The Excel and Word buttons each build a
 * ReportDocument through GetReportDocument, which repeats that decoding. For the final appraisal
 * report it may take the report name from the database. It then prefers a language file and a
 * branch custom folder, and keeps the file inside the Rpt folder. Each button streams the export
 * and then closes and disposes the document.
 */
using ERPWeb.Helper;

using System;
using System.IO;
using System.Web;
using System.Web.UI;
using Models.Base;

using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ERPWeb.Areas.Appraisal
{
    public partial class CrystalReport : System.Web.UI.Page
    {
        #region Control defined

        // ReportName: name of the rpt file
        // SelectionFormula: record selection formula for the report

        protected void Page_Init(object sender, EventArgs e)
        {

        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                var isEncrypT = Request.QueryString["IsEncrypt"];
                bool success = false;
                // Any IsEncrypt other than "true" in any case, including a missing one, leaves
                // success false, so both values are used as they arrived.
                Boolean.TryParse(isEncrypT, out success);

                var reportName = Request.QueryString["ReportName"];
                var selectionFormula = Request.QueryString["SelectionFormula"];

                if (success)
                {
                    // TryDecryptUrl gives back the value unchanged when it cannot be decrypted, so
                    // a plain value still works with IsEncrypt=true.
                    reportName = this.TryDecryptUrl(reportName);
                    selectionFormula = this.TryDecryptUrl(selectionFormula);
                }
                this.ifrmPrintReport.Attributes.Add("src", "DisplayPrint.aspx?LangId=" + Request.QueryString["LangId"] + "&reportName=" + reportName + "&selectionFormula=" + selectionFormula);
            }
        }

        private ReportDocument GetReportDocument()
        {
            var isEncrypT = Request.QueryString["IsEncrypt"];
            bool success = false;
            Boolean.TryParse(isEncrypT, out success);

            var reportName = Request.QueryString["ReportName"];
            var selectionFormula = Request.QueryString["SelectionFormula"];
            if (success)
            {
                reportName = this.TryDecryptUrl(reportName);
                selectionFormula = this.TryDecryptUrl(selectionFormula);
            }

            //detect report name from database
            if (reportName == "PerformanceFinalAppraisalReport.rpt")
            {
                var langId = Languages.Arabic;
                if (!string.IsNullOrEmpty(Request.QueryString["LangId"]))
                {
                    langId = (Languages)Convert.ToInt32(Request.QueryString["LangId"]);
                }
                // Splits on the literal "and". For "{T.CategoryId}=12 and {T.PeriodId}=3",
                // strLst[0] is "{T.CategoryId}=12 ", whose part after '=' is "12 ".
                // Convert.ToInt32 accepts the trailing space and gives 12.
                string[] strLst = selectionFormula.Split(new string[] { "and" }, StringSplitOptions.None);
                string strCategoryId = strLst[0].Split('=')[1];
                int categoryId = Convert.ToInt32(strCategoryId);
                var reportRepo = new BLL.Dashboard.Appraisal.EmployeeEvaluationCategoryRepository(CommonHelper.BranchAppConnection, langId);
                var reportDbName = reportRepo.GetReportName(categoryId);
                // With no name stored for that category, the requested report file is kept.
                if (!string.IsNullOrEmpty(reportDbName))
                {
                    reportName = reportDbName;
                }
            }

            if (!string.IsNullOrEmpty(Request.QueryString["LangId"]))
            {
                // Only Arabic looks in the Arabic folder; every other LangId looks in the English
                // one. The prefix is added only when that file exists in the branch's custom
                // language folder, so the custom path built below can find it.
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

            // The general report folder is used when the branch has no such file or the name
            // resolves outside the branch folder, for example through "..".
            if (!File.Exists(path) || !IsInsideFolder(path, customRoot))
            {
                customPath = @"Areas/Appraisal/Reports/Rpt/" + reportName;
                path = Path.Combine(HttpContext.Current.Server.MapPath("~/"), customPath);
            }

            // The custom root lies inside rptRoot, so both the custom and the general path pass
            // this check. A name that escapes the Rpt folder gets a 404.
            if (!IsInsideFolder(path, rptRoot))
            {
                throw new HttpException(404, "Report not found.");
            }

            var formulaFieldModel = new DALTATOWeb.Helper.FormulaFieldModel();

            // The values are wrapped in single quotes, the form of a string literal in Crystal
            // formula syntax.
            formulaFieldModel.Company = "'" + CommonHelper.BranchNameAr + "'";

            // For reportName "Arabic/Final.rpt" the footer names "Final", the printing user and
            // the current time in dd/MM/yyyy HH:mm:ss.
            formulaFieldModel.UserName = "'DALTATO System. Print by (" + CommonHelper.CurrentUser.UserName + ") RPT=(" + System.IO.Path.GetFileNameWithoutExtension(reportName) + $") {DateTime.Now:dd/MM/yyyy HH:mm:ss}'";
            ReportDocument rptDoc = CrystalReportHelper.ConfigureCrystalReport(path, selectionFormula, formulaFieldModel);

            return rptDoc;
        }

        protected void ExportToExcel_Click(object sender, ImageClickEventArgs e)
        {
            var reportName = Request.QueryString["ReportName"];

            // Drops the last four characters, so "Final.rpt" downloads as "Final". The raw query
            // value is used here, not the decrypted one.
            reportName = reportName.Remove(reportName.Length - 4);        //11.12.2020: For Excel download "Saving As" Dialog box to open with proper file name
            var rptDoc = GetReportDocument();
            try
            {
                rptDoc.ExportToHttpResponse(ExportFormatType.Excel, Response, true, reportName);
            }
            finally
            {
                // The finally block releases the report document whether or not the export
                // completes.
                rptDoc.Close();
                rptDoc.Dispose();
            }
        }

        protected void ExportToWord_Click(object sender, ImageClickEventArgs e)
        {
            var reportName = Request.QueryString["ReportName"];

            // As for Excel, "Final.rpt" becomes the download name "Final".
            reportName = reportName.Remove(reportName.Length - 4);        //11.12.2020: For Word download "Saving As" Dialog box to open with proper file name
            var rptDoc = GetReportDocument();
            try
            {
                rptDoc.ExportToHttpResponse(ExportFormatType.WordForWindows, Response, true, reportName);
            }
            finally
            {
                rptDoc.Close();
                rptDoc.Dispose();
            }
        }

        private static bool IsInsideFolder(string path, string baseFolder)
        {
            // Both paths are made full, which resolves "..". The base gets exactly one trailing
            // separator, so ".../Rpt2/x.rpt" does not count as inside ".../Rpt".
            var fullBase = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
        }

        private string TryDecryptUrl(string value)
        {
            // Empty or null values are returned as they are, without an attempt to decrypt.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            try
            {
                return BLL.Base.EncryptionManager.DecryptUrl(value);
            }
            catch
            {
                return value;
            }
        }

        #endregion

    }
}
