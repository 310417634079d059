/*
 * Builds a transaction-authorities statistics report as an Excel workbook and returns its bytes as
 * JSON. Index checks permission 2217 and gives the view the current half-year and the user's
 * location code. The view then calls WriteDataToExcel with comma-joined authority and location
 * codes, a year and a month range. WriteDataToExcel turns these into a date span, fetches rows
 * from TransactionAuthoritiesReportRepositoryNew and passes them to ExportExcel. ExportExcel lays
 * out a header, one row per authority and a totals row, saves the workbook to a per-user temp
 * folder, reads the bytes back and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Areas.AdminComm.Services;
using ERPWeb.Controllers;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.AdminComm;
using Models.AdminComm.Resources;
using ClosedXML.Excel;
using System.IO;
using ERPWeb.Helper;
using BLL.Common;
using Models.Common;
using BLL.Base;
using Models.Common.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class ReportTransAuthStatisticsController : BaseController
    {
        [Audit, System.Web.Http.HttpGet]
        public ActionResult Index()
        {
            // Permission 2217 guards both the page and the export; a user without it gets the
            // UnAuthorized view.
            if (!CheckAuthorization(2217))
            {
                return View(UnAuthorized);
            }

            // The client's local time, not UTC, picks the half-year, so the default period follows
            // the user's own date.
            DateTime toDate = GetClientDateTime(DateTime.UtcNow);

            // The filter defaults to the current half-year: a local date in August gives months 7
            // to 12, and one in March gives 1 to 6.
            if (toDate.Month > 6)
            {
                ViewBag.FromMonth = 7; ViewBag.ToMonth = 12;
            }
            else
            {
                ViewBag.FromMonth = 1; ViewBag.ToMonth = 6;
            }

            ViewBag.Year = toDate.Year;


            // Passes the user's location code to the view along with the period defaults.
            ViewBag.LocationCode = CurrentUser.LocationCode;
            return View();
        }


        [System.Web.Http.HttpGet]
        public ActionResult WriteDataToExcel(string authoritiesCodes, string pYear, string fromMonth, string toMonth, string locationCodes)
        {
            if (!CheckAuthorization(2217))
            {
                return View(UnAuthorized);
            }

            // Fixed system identifier passed through unchanged to the repository query.
            var systemId = 26;
            string[] str = authoritiesCodes.Split(',');

            List<int> list = new List<int>();

            // The loop stops one element short of the split result, so the caller must send a
            // trailing comma: "3,5," splits into "3", "5" and "", which yields 3 and 5. Any
            // element that is not an integer makes Convert.ToInt32 throw.
            for (int i = 0; i < str.Length - 1; i++)
            {
                list.Add(Convert.ToInt32(str[i]));
            }

            var strLocationCode = locationCodes.Split(',');
            var locationCodesList = new List<int>();

            // Location codes follow the same trailing-comma convention as the authority codes.
            for (int i = 0; i < strLocationCode.Length - 1; i++)
            {
                locationCodesList.Add(Convert.ToInt32(strLocationCode[i]));
            }
            
            // The span runs from the 1st of fromMonth to the last day of toMonth in pYear. For
            // example, months 7 and 12 give the 1st of July to the 31st of December, and toMonth 2
            // ends on the 28th or 29th, as DaysInMonth gives for that year.
            DateTime dateFormYear = new DateTime(Convert.ToInt32(pYear), Convert.ToInt32(fromMonth),1);

            int lastDay = DateTime.DaysInMonth(Convert.ToInt32(pYear), Convert.ToInt32(toMonth));

            DateTime dateToYear = new DateTime(Convert.ToInt32(pYear), Convert.ToInt32(toMonth), lastDay);

            var dataList = new TransactionAuthoritiesReportRepositoryNew(ConnectionString,CurrentLanguage).GetTransactionsStaticsReport(list, dateFormYear, dateToYear, locationCodesList, systemId);

            var data = ExportExcel(dataList);

            var fileName = ReportInExelHederRes.TransactionAuthoritiesStatistics + ".xlsx";

            // The workbook bytes are returned inside a JSON object with the file name rather than
            // as a file result; AllowGet lets this GET request receive JSON.
            return Json(new { FileName = fileName, FileContent = data }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Writes the report to a temp .xlsx in the user's folder and returns its bytes. Only the
        /// first row supplies the header date range, so an empty list leaves the dates blank after
        /// their labels.
        /// </summary>
        public byte[] ExportExcel(List<TransactionAuthoritiesReportModel> viewModel)
        {
            var dataReport = viewModel.FirstOrDefault();

            string fileName = ReportInExelHederRes.TransactionAuthoritiesStatistics + ".xlsx";

            // The per-user temp folder is created on demand, so SaveAs below has somewhere to
            // write.
            string filePath = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);

            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            string cacheFilePath = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName), fileName);


            // Data cells are right-aligned for Arabic and left-aligned for other languages,
            // matching the sheet's right-to-left setting.
            XLAlignmentHorizontalValues centerd = XLAlignmentHorizontalValues.Right;


            if (CurrentLanguage != Languages.Arabic)
            {
                centerd = XLAlignmentHorizontalValues.Left;

            }


            var workbook = new XLWorkbook() { RightToLeft = CurrentLanguage == Languages.Arabic };

            var worksheet = workbook.Worksheets.Add(ReportInExelHederRes.Report);


            // The title is written in B1, which is merged across B1:D1.
            worksheet.Cell("B1").Value = ReportInExelHederRes.TransactionAuthoritiesStatistics;

            worksheet.Cell("B1").Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
            worksheet.Range("B1:D1").Row(1).Merge();
            worksheet.Cell("B1").Style.Font.Underline = XLFontUnderlineValues.Double;

            worksheet.Cell("B1").Style.Font.FontSize = 18;

            worksheet.Cell("B1").Style.Fill.SetBackgroundColor(XLColor.LightGray);
            worksheet.Cell("B1").Comment.Style.Size.SetHeight(20);

            // Both dates come from the first row only, in a long format with day and month names.
            worksheet.Cells("B2").Value = ReportInExelHederRes.from+" "+(dataReport != null ? dataReport.DateFrom.ToString("dddd, dd MMMM yyyy") : "");

            worksheet.Cells("B2").Style.Font.FontSize = 14;
            worksheet.Cell("B2").Comment.Style.Size.SetHeight(20);
            worksheet.Cell("B2").Style.Fill.SetBackgroundColor(XLColor.LightGray);

            worksheet.Cells("D2").Value = ReportInExelHederRes.To+" "+(dataReport != null ? dataReport.DateTo.ToString("dddd, dd MMMM yyyy") : "");
            worksheet.Cells("D2").Style.Font.FontSize = 14;
            worksheet.Cell("D2").Style.Fill.SetBackgroundColor(XLColor.LightGray);

            // Header row 3 holds columns A to I: the authority name; incoming total, finished and
            // pending; outgoing total, finished and pending; the average; and the finished
            // percentage.
            worksheet.Cells("I3").Value = ReportInExelHederRes.TransactionsFinishedPercentage;
            worksheet.Cells("H3").Value = ReportInExelHederRes.TransactionsAverage;
            worksheet.Cells("G3").Value = ReportInExelHederRes.OutTransactionPending;
          
            worksheet.Cells("F3").Value = ReportInExelHederRes.OutTransactionFinished;
            worksheet.Cells("E3").Value = ReportInExelHederRes.OutgoingTransaction;

            worksheet.Cells("D3").Value = ReportInExelHederRes.InTransactionPending;
            worksheet.Cells("C3").Value = ReportInExelHederRes.InTransactionFinished;
            worksheet.Cells("B3").Value = ReportInExelHederRes.IncomingTransaction;
            worksheet.Cells("A3").Value = ReportInExelHederRes.AuthorityName;
            var BHR = worksheet.Range(worksheet.Cell("A3").Address, worksheet.Cell("I3").Address);

            BHR.Style.Alignment.SetHorizontal(centerd);
            BHR.Style.Fill.BackgroundColor = XLColor.Gray;
            BHR.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;
            worksheet.Row(3).Style.Font.FontSize = 14;

            //Staring from row 3
            int row = 3;
            foreach (var data in viewModel)
            {
                //Increment
                row++;

                // The finished percentage combines incoming and outgoing counts. For example, 6 of
                // 10 incoming finished plus 3 of 5 outgoing finished gives 9 / 15 * 100 = 60,
                // which is written as the text "60  %".
                double tfp = Convert.ToDouble(data.TransactionsFinishedCount+data.TransactionsExportFinishedCount);
                double tsp = Convert.ToDouble(data.TransactionsCount + data.TransactionsExportCount);

                double tp = tfp / tsp * 100;
                //Adding rows from viewmodel tp
                worksheet.Cells("I" + row).Value = Math.Round(tp,2).ToString()+"  %";
                // Column H is copied from the model as-is and is not computed here.
                worksheet.Cells("H" + row).Value = data.TransactionsPercentage;
                // Pending counts are derived as total minus finished, here for outgoing and in
                // column D for incoming.
                worksheet.Cells("G" + row).Value = data.TransactionsExportCount - data.TransactionsExportFinishedCount;
                worksheet.Cells("F" + row).Value = data.TransactionsExportFinishedCount;
                worksheet.Cells("E" + row).Value = data.TransactionsExportCount;

             

                worksheet.Cells("D" + row).Value = data.TransactionsCount-data.TransactionsFinishedCount;
                worksheet.Cells("C" + row).Value = data.TransactionsFinishedCount;
                worksheet.Cells("B" + row).Value = data.TransactionsCount;
                worksheet.Cells("A" + row).Value = data.AuthorityName;

                var range = worksheet.Range(worksheet.Cell("A" + row).Address, worksheet.Cell("I" + row).Address);
                range.Style.Alignment.SetHorizontal(centerd);


            }


            int last = row + 1;

           
            worksheet.Cells("G" + last).Value = worksheet.Evaluate("=SUM(G4:G" + row + ")");
            worksheet.Cells("F" + last).Value = worksheet.Evaluate("=SUM(F4:F" + row + ")");

            worksheet.Cells("E" + last).Value = worksheet.Evaluate("=SUM(E4:E" + row + ")");

            worksheet.Cells("D" + last).Value = worksheet.Evaluate("=SUM(D4:D" + row + ")");
            worksheet.Cells("C" + last).Value = worksheet.Evaluate("=SUM(C4:C" + row + ")");
            worksheet.Cells("B" + last).Value = worksheet.Evaluate("=SUM(B4:B" + row + ")");
            worksheet.Cells("A" + last).Value = ReportInExelHederRes.Total;
           worksheet.Cell("A" + last).Comment.Style.Size.SetHeight(20);
            worksheet.Row(last).Style.Font.FontSize = 14;
            var range2 = worksheet.Range(worksheet.Cell("A" + last).Address, worksheet.Cell("I" + last).Address);

          
            range2.Style.Alignment.SetHorizontal(centerd);
            //Styling
            range2.Style.Fill.BackgroundColor = XLColor.Gray;
            range2.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            //Column Auto fit
            worksheet.Columns("A").AdjustToContents();
            worksheet.Columns("B").AdjustToContents();
            worksheet.Columns("C").AdjustToContents();
            worksheet.Columns("D").AdjustToContents();
            worksheet.Columns("E").AdjustToContents();
            worksheet.Columns("F").AdjustToContents();
            worksheet.Columns("G").AdjustToContents();
            worksheet.Columns("H").AdjustToContents();
            worksheet.Columns("I").AdjustToContents();


            // The workbook goes through disk: it is saved, read back into memory, then deleted, so
            // no copy stays in the temp folder.
            workbook.SaveAs(cacheFilePath);
            byte[] val = System.IO.File.ReadAllBytes(cacheFilePath);
            System.IO.File.Delete(cacheFilePath);
            return val;
        }



    }
}
