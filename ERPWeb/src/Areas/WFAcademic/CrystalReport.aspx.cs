/*
 * Serves a report page in three steps. The first load reads the report name and selection formula
 * from the query string, decrypts both when IsEncrypt parses as true, and points the iframe at
 * DisplayPrint.aspx with them. Each export button then calls GetReportDocument, which reads the
 * query string again, resolves the file under Areas/WFAcademic/Reports and fills the company, user
 * and print-stamp formula fields. The export streams that document to the response as Excel or
 * Word and then closes it.
 */
using System;
using System.IO;
using BLL.Base;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using FormulaFieldModel = DALTATOWeb.Helper.FormulaFieldModel;
using CrystalReportHelper = ERPWeb.Helper.CrystalReportHelper;
using CommonHelper = ERPWeb.Helper.CommonHelper;

namespace ERPWeb.Areas.WFAcademic
{
    public class CrystalReport : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.HtmlControls.HtmlIframe ifrmPrintReport;
        #region Crystal Report
        private void Page_Init(object sender, EventArgs e)
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // The iframe source is only set on the first request, so a postback from an export
            // button leaves it as it was.
            if (!IsPostBack)
            {
                string reportName = Request.QueryString["ReportName"];
                string selectionFormula = Request.QueryString["SelectionFormula"];

                // Check if parameters are encrypted (backward compatible)
                string isEncryptStr = Request.QueryString["IsEncrypt"];
                bool isEncrypt = false;
                // TryParse leaves false for a missing or non-boolean flag, so plain values pass
                // through unchanged.
                bool.TryParse(isEncryptStr, out isEncrypt);

                // Decrypt only if encrypted flag is true
                if (isEncrypt)
                {
                    reportName = TryDecryptUrl(reportName);
                    selectionFormula = TryDecryptUrl(selectionFormula);
                }

                // The values go into the iframe URL after any decryption; LangId is copied as
                // given.
                ifrmPrintReport.Attributes
                            .Add("src", "DisplayPrint.aspx?LangId="
                                    + Request.QueryString["LangId"]
                                    + "&reportName=" + reportName
                                    + "&selectionFormula=" + selectionFormula);
            }
        }
        /// <summary>
        /// Reads the query string again instead of reusing Page_Load's values, so each export click
        /// decrypts again.
        /// </summary>
        private ReportDocument GetReportDocument()
        {
            // Check if parameters are encrypted (backward compatible)
            string isEncryptStr = Request.QueryString["IsEncrypt"];
            bool isEncrypt = false;
            bool.TryParse(isEncryptStr, out isEncrypt);

            string reportName = Request.QueryString["ReportName"];
            string selectionFormula = Request.QueryString["SelectionFormula"];

            // Decrypt only if encrypted flag is true
            if (isEncrypt)
            {
                reportName = TryDecryptUrl(reportName);
                selectionFormula = TryDecryptUrl(selectionFormula);
            }
            // Throws a 404 HttpException when the name resolves outside the reports folder.
            string reportFolderPath = GetReportFilePath(reportName);

            FormulaFieldModel formulaFieldModel = new FormulaFieldModel();
            formulaFieldModel.Company = "'" + CommonHelper.BranchNameAr + "'";
            // Quoted as a formula text literal. It holds the user name, the report file name
            // without extension and the local time as dd/MM/yyyy HH:mm:ss.
            formulaFieldModel.UserName = "'DALTATO System. Print by (" + CommonHelper.CurrentUser.UserName + ") RPT=(" + Path.GetFileNameWithoutExtension(reportName) + $") {DateTime.Now:dd/MM/yyyy HH:mm:ss}'";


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

        protected void ExportToExcel_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string reportName = Request.QueryString["ReportName"];
            // Drops the last four characters, so "Leave.rpt" becomes "Leave" for the download
            // name. It uses the raw query value, not a decrypted one, and Remove throws on a name
            // shorter than four characters.
            reportName = reportName.Remove(reportName.Length - 4);
            ReportDocument rd = GetReportDocument();
            try
            {
                rd.ExportToHttpResponse(ExportFormatType.Excel, Response, true, reportName);
            }
            finally
            {
                // Runs even when the export throws, so the report document is always closed and
                // disposed.
                rd.Close();
                rd.Dispose();
            }
        }

        protected void ExportToWord_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string reportName = Request.QueryString["ReportName"];
            // Same four-character trim as the Excel export.
            reportName = reportName.Remove(reportName.Length - 4);
            ReportDocument rd = GetReportDocument();
            try
            {
                rd.ExportToHttpResponse(ExportFormatType.WordForWindows, Response, true, reportName);
            }
            finally
            {
                rd.Close();
                rd.Dispose();
            }

        }

        private static string GetReportFilePath(string reportName)
        {
            // The combined path ends in a separator, so the prefix check below matches only paths
            // inside the folder. For example, "../x.rpt" resolves above it and is rejected.
            string reportsFolder = Path.GetFullPath(Path.Combine(System.Web.HttpContext.Current.Server.MapPath("~/"), "Areas/WFAcademic/Reports/"));
            string reportFilePath = Path.GetFullPath(Path.Combine(reportsFolder, reportName));
            // The comparison ignores case.
            if (!reportFilePath.StartsWith(reportsFolder, StringComparison.OrdinalIgnoreCase))
            {
                throw new System.Web.HttpException(404, "Report not found.");
            }
            return reportFilePath;
        }

        #region URL Cipher
        private static string TryDecryptUrl(string value)
        {
            // Null or empty input is returned untouched.
            if (string.IsNullOrEmpty(value)) return value;
            try
            {
                // Any decryption failure returns the input, so a plain value sent with
                // IsEncrypt=true still works.
                return EncryptionManager.DecryptUrl(value);
            }
            catch
            {
                // Fallback: return original value if decryption fails (for backward compatibility)
                return value;
            }
        }
        #endregion




        #endregion
    }
}
