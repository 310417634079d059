/*
 * Builds a quarterly report of transaction counts per authority and returns it as an Excel
 * workbook. Index checks page access and seeds the form with the client's current year and the
 * user's location code. WriteDataToExcel parses the comma-separated authority, location and month
 * ids from the query and fetches rows from TransactionAuthoritiesReportRepositoryNew. It then
 * passes those rows to ExportExcel. ExportExcel lays out a title, a year line, a header of three
 * month names plus an average, one row per authority and a totals row. It writes the workbook to a
 * per-user temp folder, reads the bytes back and deletes the file, and the bytes go back as JSON
 * with a localized file name.
 */
namespace ERPWeb.Areas.AdminComm.Controllers
{
    using BLL.Common;
    using ClosedXML.Excel;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using ERPWeb.WebModels;
    using Models.AdminComm;
    using Models.AdminComm.Resources;
    using Models.Attendance;
    using Models.Base;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    #region != ReportsTransController<<===>>

    /// <summary>
    /// Both actions check the same AdminCommPages entry, so permission to open the form is also
    /// permission to download the workbook.
    /// </summary>
    public class ReportTransAuthStatisticsQuarterlyController : BaseController
    {

        #region != Action Methods<<===>>

        [Audit]
        [HttpGet]
        public ActionResult Index()
        {
            #region - is authorized

            if (!CheckAuthorization((int)AdminCommPages.ReportTransAuthStatisticsQuarterly))
                return View(UnAuthorized);

            #endregion

            // The default year comes from the current UTC time converted through
            // GetClientDateTime, so it follows the client's date rather than the server's.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ViewBag.Year = clientDateTime.Year;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            return View();
        }


        [HttpGet]
        public ActionResult WriteDataToExcel(string authoritiesCodes, string pYear, string locationCodes, string months)
        {
            // The check is repeated here because this action can be requested by URL without going
            // through Index.
            if (!CheckAuthorization((int)AdminCommPages.ReportTransAuthStatisticsQuarterly))
                return View(UnAuthorized);
            // Each id list must end with a trailing comma, because the loops stop at Length - 1
            // and drop the last split element. For "4,7," Split gives ["4","7",""] and AuthIdList
            // becomes [4, 7], while for "4,7" only 4 is kept. A non-numeric element makes
            // Convert.ToInt32 throw, and a null string fails at Split.
            var authority_Ids = authoritiesCodes.Split(',');
            List<int> AuthIdList = new List<int>();
            for (int i = 0; i < authority_Ids.Length - 1; i++)
            {
                AuthIdList.Add(Convert.ToInt32(authority_Ids[i]));
            }
            var locationCodeList = locationCodes.Split(',');
            List<int> LocationIdList = new List<int>();
            for (int i = 0; i < locationCodeList.Length - 1; i++)
            {
                LocationIdList.Add(Convert.ToInt32(locationCodeList[i]));
            }

            var monthList = months.Split(',');
            List<int> MonthIntList = new List<int>();
            for (int i = 0; i < monthList.Length - 1; i++)
            {
                MonthIntList.Add(Convert.ToInt32(monthList[i]));
            }
            // Sorting puts the months in ascending order whatever order the client sent them in,
            // e.g. "9,7,8," becomes [7, 8, 9].
            MonthIntList.Sort();
            // pYear is converted inline, so a non-numeric year throws before the query runs.
            List<TransactionAuthoritiesMonthsReportModel> viewModel = (new TransactionAuthoritiesReportRepositoryNew(ConnectionString, CurrentLanguage)).GetTransactionAuthStatisticsQuarterlyAndSemiAnnually(AuthIdList, Convert.ToInt32(pYear), LocationIdList, MonthIntList, 26);

            // ExportExcel creates and removes its own temp file, so only the byte array is kept.
            byte[] ExcelData = this.ExportExcel(viewModel);
            var FileName = "" + ReportInExelHederRes.TransactionAuthoritiesStatisticsQuarterly + "" + ".xlsx";
            return Json(new { FileName = FileName, Data = ExcelData }, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region != Helper Methods<<===>>
        /// <summary>
        /// Writes the rows in list order and returns the saved .xlsx content. Row 1 is the title
        /// merged across A:E, row 2 the year, row 3 the headers, rows 4 onward one authority each,
        /// and the next row the totals.
        /// </summary>
        public byte[] ExportExcel(List<TransactionAuthoritiesMonthsReportModel> viewModel)
        {
            var FileName = "" + ReportInExelHederRes.TransactionAuthoritiesStatisticsQuarterly + "" + ".xlsx";
            // The first row supplies the year and the month headings. On an empty list it is null,
            // so the headings become empty strings and the year line shows only its label.
            var Monthesmodel = viewModel.FirstOrDefault();
            // The per-user folder is created on demand so that SaveAs below has a directory to
            // write into.
            string folderPath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            var NewFileName = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), FileName);
            // Arabic output uses a right-to-left workbook and right-aligned header, data and total
            // rows. Other languages align them left.
            var alignment = (CurrentLanguage == Languages.Arabic) ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;

            XLWorkbook workbook = new XLWorkbook
            {
                RightToLeft = (CurrentLanguage == Languages.Arabic)
            };

            var worksheet = workbook.Worksheets.Add(ReportInExelHederRes.Report);
            worksheet.Cell("A1").Value = ReportInExelHederRes.TransactionAuthoritiesStatisticsQuarterly + "";

            worksheet.Cell("A1").Style.Alignment
                     .SetHorizontal(XLAlignmentHorizontalValues.Center);
            worksheet.Range("A1:E1").Row(1).Merge();
            worksheet.Cell("A1").Style.Font.Underline = XLFontUnderlineValues.Double;
            worksheet.Cell("A1").Style.Font.FontSize = 18;
            worksheet.Cell("A1").Style.Fill.BackgroundColor = XLColor.LightGray;
            worksheet.Cell("A1").Comment.Style.Size.SetHeight(20);

            worksheet.Cell("B2").Value = ReportInExelHederRes.ForYear + " " + Monthesmodel?.SrchYear.ToString() + "";
            worksheet.Cell("B2").Style.Alignment
                     .SetHorizontal(XLAlignmentHorizontalValues.Center);
            worksheet.Cell("B2").Comment.Style.Size.SetHeight(20);
            worksheet.Row(2).Style.Font.FontSize = 16;
            worksheet.Cell("B2").Style.Fill.BackgroundColor = XLColor.LightGray;
            worksheet.Row(3).Style.Font.FontSize = 14;
            worksheet.Cell("A3").Comment.Style.Size.SetHeight(20);


            worksheet.Cells("E3").Value = ReportInExelHederRes.AVG;
            worksheet.Cells("D3").Value = Monthesmodel?.TransThirdMonthName ?? "";
            worksheet.Cells("C3").Value = Monthesmodel?.TransSecondMonthName ?? "";
            worksheet.Cells("B3").Value = Monthesmodel?.TransFirstMonthName ?? "";

            worksheet.Cells("A3").Value = ReportInExelHederRes.AuthorityName;

            var titlesRow = worksheet.Range(worksheet.Cell("A3").Address, worksheet.Cell("E3").Address);
            titlesRow.Style.Alignment.SetHorizontal(alignment);
            titlesRow.Style.Fill.BackgroundColor = XLColor.Gray;
            titlesRow.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            // rowNumber starts at the header row and is incremented before each write, so the
            // first authority lands on row 4. After the loop it holds the last data row, or 3 if
            // the list was empty.
            var rowNumber = 3;
            foreach (var item in viewModel)
            {
                rowNumber = rowNumber + 1;
                worksheet.Cells("E" + rowNumber + "").Value = item.AVG;
                worksheet.Cells("D" + rowNumber + "").Value = item.TransThirdMonthCount;
                worksheet.Cells("C" + rowNumber + "").Value = item.TransSecondMonthCount;
                worksheet.Cells("B" + rowNumber + "").Value = item.TransFirstMonthCount;
                worksheet.Cells("A" + rowNumber + "").Value = item.AuthorityName;

                var dataRow = worksheet.Range(worksheet.Cell("A" + rowNumber + "").Address, worksheet.Cell("N" + rowNumber + "").Address);
                dataRow.Style.Alignment.SetHorizontal(alignment);
            }

            // With two authorities rowNumber ends at 5, the totals go on row 6, and each SUM
            // covers rows 3 to 5. The header text in row 3 is not numeric and adds nothing.
            var colnumber = Convert.ToInt32(rowNumber) + 1;
            // Evaluate computes the sum now and stores a plain value, so the cell holds no live
            // formula. The AVG column is summed the same way as the counts, giving a sum of the
            // averages.
            worksheet.Cells("E" + colnumber + "").Value = worksheet.Evaluate("=SUM(E3:E" + rowNumber + ")");
            worksheet.Cells("D" + colnumber + "").Value = worksheet.Evaluate("=SUM(D3:D" + rowNumber + ")");
            worksheet.Cells("C" + colnumber + "").Value = worksheet.Evaluate("=SUM(C3:C" + rowNumber + ")");
            worksheet.Cells("B" + colnumber + "").Value = worksheet.Evaluate("=SUM(B3:B" + rowNumber + ")");
            worksheet.Cells("A" + colnumber + "").Value = ReportInExelHederRes.Total;

            worksheet.Cell("A" + colnumber + "").Comment.Style.Size.SetHeight(20);
            worksheet.Row(colnumber).Style.Font.FontSize = 14;

            var Totaltitle = worksheet.Range(worksheet.Cell("A" + colnumber + "").Address, worksheet.Cell("E" + colnumber + "").Address);
            Totaltitle.Style.Alignment.SetHorizontal(alignment);
            Totaltitle.Style.Fill.BackgroundColor = XLColor.Gray;
            Totaltitle.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            // Widths are fitted only after the totals row is written, so every value counts toward
            // each column width.
            worksheet.Columns("A").AdjustToContents();
            worksheet.Columns("B").AdjustToContents();
            worksheet.Columns("C").AdjustToContents();
            worksheet.Columns("D").AdjustToContents();
            worksheet.Columns("E").AdjustToContents();
            // The workbook goes through disk: it is saved, read back into memory and deleted, so
            // the caller receives only the bytes.
            workbook.SaveAs(NewFileName);

            var filedata = System.IO.File.ReadAllBytes(NewFileName);
            System.IO.File.Delete(NewFileName);

            return filedata;
        }
        #endregion
    }

    #endregion
}
