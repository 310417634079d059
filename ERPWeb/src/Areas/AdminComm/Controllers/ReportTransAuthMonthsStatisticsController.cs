/*
 * Builds a yearly Excel report of transaction counts per authority, broken down by month. Index
 * checks permission 2218 and gives the view a default year and the user's location.
 * WriteDataToExcel parses the comma-terminated code lists and asks
 * TransactionAuthoritiesReportRepositoryNew for monthly statistics, passing 26 as the last
 * argument. ExportExcel lays out a title, the year, month headers, one row per returned item and a
 * totals row. It then saves the workbook to a per-user temp folder, reads it back as bytes and
 * deletes the file, and the bytes go to the client in JSON.
 */
using BLL.Common;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using ClosedXML.Excel;
using Models.DALTATOWebClients;
using ERPWeb.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.IO;
using ERPWeb.Helper;

namespace ERPWeb.Areas.AdminComm.Controllers
{
	/// <summary>
	/// Uses the authorization check, current user, language, connection string and per-user folder
	/// name from BaseController; both actions depend on these.
	/// </summary>
	public class ReportTransAuthMonthsStatisticsController : BaseController
	{
        #region Views
        #region Report  ReportTransAuthMonthsStatistics

        [Audit]
        [HttpGet]
        public ActionResult Index()
        {
            // Users without permission 2218 get the UnAuthorized view; the export action repeats
            // the check because it can be requested directly.
            if (!CheckAuthorization(2218))
                return View(UnAuthorized);

            // The Year of the client-adjusted current time becomes the view's default search year.
            DateTime ClientDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Year = ClientDateTime.Year;
            ViewBag.LocationCode = CurrentUser.LocationCode;

            return View();
        }

        [HttpGet]
        public ActionResult WriteDataToExcel(string authoritiesCodes, string pYear, string locationCodes)
        {
            if (!CheckAuthorization(2218))
                return View(UnAuthorized);

            // Only pieces before the last comma are parsed, because the loop stops at Length - 1,
            // so the list is expected to end with a comma. For example "4,9," splits into "4", "9"
            // and "" and yields 4 and 9, while "4,9" yields only 4. A null list throws on Split,
            // and a non-numeric piece makes Convert.ToInt32 throw FormatException.
            string[] strAuthoritiesCodes = authoritiesCodes.Split(',');
           
            List<int> AuthoritiesCodes = new List<int> ();
            for (int i = 0; i < strAuthoritiesCodes.Length - 1; i++)
            {
                AuthoritiesCodes.Add(Convert.ToInt32(strAuthoritiesCodes[i]));
            }

            // Location codes follow the same trailing-comma rule as the authority codes.
            string[] strLocationCodes = locationCodes.Split(',');
            List<int> LocationCodes = new List<int>();
            for (int i = 0; i < strLocationCodes.Length - 1; i++)
            {
                LocationCodes.Add(Convert.ToInt32(strLocationCodes[i]));
            }
            // pYear must parse as an integer or Convert.ToInt32 throws; a null pYear becomes 0.
            // Each returned item supplies one sheet row.
            var res = new BLL.Common.TransactionAuthoritiesReportRepositoryNew(ConnectionString, CurrentLanguage).GetTransactionAuthStatisticsPerMonth(AuthoritiesCodes, Convert.ToInt32(pYear), LocationCodes, 26);

            // ExportExcel deletes its temp file before returning, so these bytes are the only copy
            // of the workbook.
            byte[] pdfFileBytes = ExportExcel(res);

            string pdfFileName = ReportInExelHederRes.TransactionAuthoritiesStatisticsByMonth + ".xlsx";
            // AllowGet is needed because ASP.NET MVC refuses JSON results for GET requests by
            // default.
            return Json(new
            {
                FileName = pdfFileName,
                FileContents = pdfFileBytes
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sheet layout: row 1 holds the title merged across B1:J1, F2 holds the year, and row 3
        /// holds the headers. Column A is the authority name, B to M are January to December and N
        /// is the average. Data starts at row 4 and a totals row follows the last item.
        /// Server.MapPath is used, so a live request context is required.
        /// </summary>
        public byte[] ExportExcel(List<TransactionAuthoritiesMonthsReportModel> viewModel)
        {
            string pdfFileName = ReportInExelHederRes.TransactionAuthoritiesStatisticsByMonth + ".xlsx";
            // The first item supplies SrchYear for the year caption; an empty list leaves the
            // caption with no year.
            var ModelItem = viewModel.FirstOrDefault();
            // The temp folder is the selected branch's TempArchiveFolder plus the current user's
            // folder name, mapped to a physical path. It is created when missing so that SaveAs
            // below has a folder to write into.
            string Absoluteroot = Server.MapPath((CommonHelper.SelectedBranch.TempArchiveFolder) + CurrentUserFolderName);
            // Determine if the directory already exists or not
            bool IhaveDirectory = Directory.Exists(Absoluteroot);

            // If it doesn't exists we will create it.
            if (!IhaveDirectory)
                Directory.CreateDirectory(Absoluteroot);

            string root = Path.Combine(Server.MapPath((CommonHelper.SelectedBranch.TempArchiveFolder) + CurrentUserFolderName), pdfFileName);
            // Arabic output flips the sheet to right-to-left and right-aligns text; every other
            // language aligns left.
            XLAlignmentHorizontalValues ReportAlignmentType = CurrentLanguage == Languages.Arabic ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;

            var workbook = new XLWorkbook();
            workbook.RightToLeft = CurrentLanguage == Languages.Arabic;
            IXLWorksheet worksheet = workbook.Worksheets.Add(ReportInExelHederRes.Report);
            worksheet.Cell("B1").Value = ReportInExelHederRes.TransactionAuthoritiesStatisticsByMonth;
            worksheet.Cell("B1").Style
                .Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            worksheet.Range("B1:J1").Row(1).Merge();
            worksheet.Cell("B1").Style.Font.Underline = XLFontUnderlineValues.Double;
            //Header Row Data  
            worksheet.Cell("B1").Style.Font.FontSize = 18;
            worksheet.Cell("B1").Style.Fill.SetBackgroundColor(XLColor.LightGray);
            worksheet.Cell("B1").Comment.Style.Size.SetHeight(20);


            worksheet.Cell("F2").Value = ReportInExelHederRes.ForYear + " " + (ModelItem != null ? ModelItem.SrchYear.ToString() : string.Empty);
            worksheet.Cell("F2").Style
                .Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            worksheet.Cell("F2").Comment.Style.Size.SetHeight(20);
            worksheet.Row(2).Style.Font.FontSize = 16;
            worksheet.Cell("F2").Style.Fill.SetBackgroundColor(XLColor.LightGray);
            worksheet.Row(3).Style.Font.FontSize = 14;
            worksheet.Cell("A3").Comment.Style.Size.SetHeight(20);



            // Header letters here must match the letters used for each data row and for the totals
            // row, since values are placed by column letter.
            worksheet.Cells("N3").Value = ReportInExelHederRes.AVG;
            worksheet.Cells("M3").Value = Models.Base.Resources.CommonRes.December;
            worksheet.Cells("L3").Value = Models.Base.Resources.CommonRes.November;
            worksheet.Cells("K3").Value = Models.Base.Resources.CommonRes.October;
            worksheet.Cells("J3").Value = Models.Base.Resources.CommonRes.September;
            worksheet.Cells("I3").Value = Models.Base.Resources.CommonRes.August;
            worksheet.Cells("H3").Value = Models.Base.Resources.CommonRes.July;
            worksheet.Cells("G3").Value = Models.Base.Resources.CommonRes.June;
            worksheet.Cells("F3").Value = Models.Base.Resources.CommonRes.May;
            worksheet.Cells("E3").Value = Models.Base.Resources.CommonRes.April;
            worksheet.Cells("D3").Value = Models.Base.Resources.CommonRes.March;
            worksheet.Cells("C3").Value = Models.Base.Resources.CommonRes.February;
            worksheet.Cells("B3").Value = Models.Base.Resources.CommonRes.January;
            worksheet.Cells("A3").Value = ReportInExelHederRes.AuthorityName;
          
            var target = worksheet.Range(worksheet.Cell("A3").Address, worksheet.Cell("N3").Address);

            target.Style
           .Alignment.SetHorizontal(ReportAlignmentType);

            target.Style.Fill.BackgroundColor = XLColor.Gray;
            target.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            // row starts on the header row and is moved down one before each write. The first item
            // therefore lands in row 4, and n items end at row 3 + n.
            int row = 3;
            foreach (var Transaction in viewModel)
            {
                row = row += 1;


                worksheet.Cells("N" + row).Value = Transaction.AVG;
                worksheet.Cells("M" + row).Value = Transaction.TransDecemberCount;
                worksheet.Cells("L" + row).Value = Transaction.TransNovemberCount;
                worksheet.Cells("K" + row).Value = Transaction.TransOctoberCount;
                worksheet.Cells("J" + row).Value = Transaction.TransSeptemberCount;
                worksheet.Cells("I" + row).Value = Transaction.TransAugustCount;
                worksheet.Cells("H" + row).Value = Transaction.TransJulyCount;
                worksheet.Cells("G" + row).Value = Transaction.TransJuneCount;
                worksheet.Cells("F" + row).Value = Transaction.TransMayCount;
                worksheet.Cells("E" + row).Value = Transaction.TransAprilCount;
                worksheet.Cells("D" + row).Value = Transaction.TransMarchCount;
                worksheet.Cells("C" + row).Value = Transaction.TransFebruaryCount;
                worksheet.Cells("B" + row).Value = Transaction.TransJanuaryCount;
                worksheet.Cells("A" + row).Value = Transaction.AuthorityName;
                worksheet.Range(worksheet.Cell("A" + row).Address, worksheet.Cell("N" + row).Address).Style
                .Alignment.SetHorizontal(ReportAlignmentType);

            }

            // The totals row sits directly under the last item. With two items, row is 5 and
            // summaryrow is 6, and each SUM covers rows 3 to 5, which starts at the header row.
            // Evaluate computes each total now, so the cell stores a number rather than a live
            // formula. Column N therefore holds the sum of the per-item averages.
            var summaryrow = row + 1;

            worksheet.Cells("N" + summaryrow).Value = worksheet.Evaluate("=SUM(N3:N" + row + ")");
            worksheet.Cells("M" + summaryrow).Value =  worksheet.Evaluate("=SUM(M3:M" + row + ")");
            worksheet.Cells("L" + summaryrow).Value =  worksheet.Evaluate("=SUM(L3:L" + row + ")");
            worksheet.Cells("K" + summaryrow).Value = worksheet.Evaluate("=SUM(K3:K" + row + ")");
            worksheet.Cells("J" + summaryrow).Value =  worksheet.Evaluate("=SUM(J3:J" + row + ")");
            worksheet.Cells("I" + summaryrow).Value =  worksheet.Evaluate("=SUM(I3:I" + row + ")");
            worksheet.Cells("H" + summaryrow).Value =  worksheet.Evaluate("=SUM(H3:H" + row + ")");
            worksheet.Cells("G" + summaryrow).Value =  worksheet.Evaluate("=SUM(G3:G" + row + ")");
            worksheet.Cells("F" + summaryrow).Value = worksheet.Evaluate("=SUM(F3:F" + row + ")");
            worksheet.Cells("E" + summaryrow).Value =  worksheet.Evaluate("=SUM(E3:E" + row + ")");
            worksheet.Cells("D" + summaryrow).Value =  worksheet.Evaluate("=SUM(D3:D" + row + ")");
            worksheet.Cells("C" + summaryrow).Value =  worksheet.Evaluate("=SUM(C3:C" + row + ")");
            worksheet.Cells("B" + summaryrow).Value =  worksheet.Evaluate("=SUM(B3:B" + row + ")");
            worksheet.Cells("A" + summaryrow).Value = ReportInExelHederRes.Total;

            // The totals row gets the same font size, grey fill and medium outside border as the
            // header row, so the table is framed at both ends.
            worksheet.Cell("A" + summaryrow).Comment.Style.Size.SetHeight(20);
            worksheet.Row(summaryrow).Style.Font.FontSize = 14;

            var ranges = worksheet.Range(worksheet.Cell("A" + summaryrow).Address, worksheet.Cell("N" + summaryrow).Address);

            ranges.Style
           .Alignment.SetHorizontal(ReportAlignmentType);

            ranges.Style.Fill.BackgroundColor = XLColor.Gray;
            ranges.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            //Set columns to fit contents
            worksheet.Columns("A").AdjustToContents();
            // Widths are fitted after every value, including the totals, has been written, so each
            // column fits its widest cell.
            worksheet.Columns("B").AdjustToContents();
            worksheet.Columns("C").AdjustToContents();
            worksheet.Columns("D").AdjustToContents();
            worksheet.Columns("E").AdjustToContents();
            worksheet.Columns("F").AdjustToContents();
            worksheet.Columns("G").AdjustToContents();
            worksheet.Columns("H").AdjustToContents();
            worksheet.Columns("I").AdjustToContents();
            worksheet.Columns("J").AdjustToContents();
            worksheet.Columns("K").AdjustToContents();
            worksheet.Columns("L").AdjustToContents();
            worksheet.Columns("M").AdjustToContents();
            worksheet.Columns("N").AdjustToContents();

            //Save the excel file
            workbook.SaveAs(root);

            // The workbook is written to disk, read back into memory and then deleted, so the temp
            // folder does not keep the file after a successful export.
            byte[] bytes = System.IO.File.ReadAllBytes(root);
            System.IO.File.Delete(root);
            return bytes;
        }
        #endregion Report  ReportTransAuthMonthsStatistics

        #endregion Views
    }
}
