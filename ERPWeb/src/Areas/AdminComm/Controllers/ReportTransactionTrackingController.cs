/*
 * Exports a filtered list of tracked transactions to Excel. Index checks permission 2219 and
 * passes the user's location to the view. WriteDataToExcel turns the query-string filters into a
 * TransactionSearch, where empty or zero values become null filters, and it always adds the
 * current user's code. TransactionAuthoritiesReportRepositoryNew runs the search on the branch
 * application connection. ExportExcel writes a title, a nine-column header and one row per
 * transaction, tinting rows by status, then saves to a per-user temp folder, reads the bytes back
 * and deletes the file. The bytes return in JSON with the file name.
 */
using BLL.Common;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using ClosedXML.Excel;
using Models.DALTATOWebClients;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;

namespace ERPWeb.Areas.AdminComm.Controllers
{
	/// <summary>
	/// Relies on BaseController for the authorization check, current user, language and per-user
	/// folder name.
	/// </summary>
	public class ReportTransactionTrackingController : BaseController
	{
        #region Views
        #region Report ReportTransactionTracking

        [Audit]
        [HttpGet]
        public ActionResult Index()
        {
            // Both actions check permission 2219 and return the UnAuthorized view without it.
            if (!CheckAuthorization(2219))
                return View(UnAuthorized);

            ViewBag.LocationCode = CurrentUser.LocationCode;

            return View();
        }

        [HttpGet]
        public ActionResult WriteDataToExcel(string locationCodes, string authoritiesCodes, string srchTransactionSerial, string srchTransactionStatusCode, string srchIsExternal, string srchTransactionDate, string srchToTransactionDate , string srchPendingOnAuthority)
        {
            if (!CheckAuthorization(2219))
                return View(UnAuthorized);

            // Each list is parsed only up to its last comma, because the loop stops at Length - 1.
            // For example "2,5," yields 2 and 5, while "2,5" yields only 2. A null list throws on
            // Split, and a non-numeric piece throws FormatException.
            string[] strLocationCodes = locationCodes.Split(',');
            List<int> LocationCodes = new List<int>();
            for (int i = 0; i < strLocationCodes.Length - 1; i++)
            {
                LocationCodes.Add(Convert.ToInt32(strLocationCodes[i]));
            }

            string[] strAuthoritiesCodes = authoritiesCodes.Split(',');
            // The list is nullable to match SrchAuthorityCodeList, though every value added to it
            // is non-null.
            List<int?> AuthoritiesCodes = new List<int?>();
            for (int i = 0; i < strAuthoritiesCodes.Length - 1; i++)
            {
                AuthoritiesCodes.Add(Convert.ToInt32(strAuthoritiesCodes[i]));
            }
            // An empty or null serial leaves the filter null; any other text must parse as a long.
            long? srchSerial = null;
            if (!string.IsNullOrEmpty(srchTransactionSerial))
            {
                srchSerial = Convert.ToInt64(srchTransactionSerial);
            }
            // Convert.ToInt32 turns a null string into 0, and a status of 0 or less becomes a null
            // filter in the search model. Non-numeric or empty text throws.
            var srchTransactionStatus = Convert.ToInt32(srchTransactionStatusCode);
            int? isExternal = null;
            // The external flag is applied only when it parses to more than zero, so null or "0"
            // leaves it unfiltered.
            if (Convert.ToInt32(srchIsExternal) > 0)
            {
                isExternal = Convert.ToInt32(srchIsExternal);
            }


            // Pending-on authorities follow the same trailing-comma rule and fill
            // SrchOnAuthorityPending.
            string[] strAuthorities = srchPendingOnAuthority.Split(',');
            List<int?> Authorities = new List<int?>();
            for (int i = 0; i < strAuthorities.Length - 1; i++)
            {
                Authorities.Add(Convert.ToInt32(strAuthorities[i]));
            }

            // Dates parse with Convert.ToDateTime under the current culture, and empty text leaves
            // that bound null.
            DateTime? DDate = null;
            if (!string.IsNullOrEmpty(srchTransactionDate))
            {
                DDate = Convert.ToDateTime(srchTransactionDate);
            }

            DateTime? DFromDate = null;
            // srchToTransactionDate is held in DFromDate and ends up in SrchToTransactionDate.
            if (!string.IsNullOrEmpty(srchToTransactionDate))
            {
                DFromDate = Convert.ToDateTime(srchToTransactionDate);
            }

            // SrchSecurityUserCode always comes from the signed-in user rather than from the query
            // string.
            TransactionSearch model = new TransactionSearch
            {
                srchUserLocations=LocationCodes,
                SrchTransactionSerial = srchSerial,
                SrchTransactionStatusCode = srchTransactionStatus > 0 ? srchTransactionStatus : (int?)null,
                SrchIsExternal = isExternal,
                SrchTransactionDate = DDate,
                SrchToTransactionDate = DFromDate,
                SrchOnAuthorityPending= Authorities,
                SrchAuthorityCodeList = AuthoritiesCodes,
                SrchSecurityUserCode = CurrentUser.UserCode
            };

            // This search uses CommonHelper.BranchAppConnection instead of the controller's
            // ConnectionString.
            var res = new BLL.Common.TransactionAuthoritiesReportRepositoryNew(CommonHelper.BranchAppConnection, CurrentLanguage).GetTransactionsTrackingReport(model);

            byte[] pdfFileBytes = ExportExcel(res);

            string pdfFileName = TransactionRes.ReportTransactionTracking + ".xlsx";
            return Json(new
            {
                FileName = pdfFileName,
                FileContents = pdfFileBytes
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sheet layout: the title is in D1, merged with E1; headers run across row 2 from A to I;
        /// data starts at row 3. Server.MapPath is used, so a live request context is required.
        /// </summary>
        public byte[] ExportExcel(List<TransactionModel> viewModel)
        {
            string pdfFileName = TransactionRes.ReportTransactionTracking + ".xlsx";
            // The temp folder is the selected branch's TempArchiveFolder plus the user's folder
            // name, and it is created when missing before SaveAs writes into it.
            string Absoluteroot = Server.MapPath((CommonHelper.SelectedBranch.TempArchiveFolder) + CurrentUserFolderName);
            // Determine if the directory already exists or not
            bool IhaveDirectory = Directory.Exists(Absoluteroot);
            // If it doesn't exists we will create it.
            if (!IhaveDirectory)
                Directory.CreateDirectory(Absoluteroot);

            string root = Path.Combine(Server.MapPath((CommonHelper.SelectedBranch.TempArchiveFolder) + CurrentUserFolderName), pdfFileName);
            // Arabic output is right-to-left and right-aligned; other languages align left.
            XLAlignmentHorizontalValues ReportAlignmentType = CurrentLanguage == Languages.Arabic ? XLAlignmentHorizontalValues.Right : XLAlignmentHorizontalValues.Left;

            var workbook = new XLWorkbook();
            workbook.RightToLeft = CurrentLanguage == Languages.Arabic;
            IXLWorksheet worksheet = workbook.Worksheets.Add(ReportInExelHederRes.Report);
            worksheet.Cell("D1").Value = TransactionRes.ReportTransactionTracking;
            worksheet.Cell("D1").Style
                .Alignment.SetHorizontal(XLAlignmentHorizontalValues.Center);
            worksheet.Range("D1:E1").Row(1).Merge();
            worksheet.Cell("D1").Style.Font.Underline = XLFontUnderlineValues.Double;
            //Header Row Data  
            worksheet.Cell("D1").Style.Font.FontSize = 18;
            worksheet.Cell("D1").Style.Fill.SetBackgroundColor(XLColor.LightGray);
            worksheet.Cell("D1").Comment.Style.Size.SetHeight(20);

            worksheet.Cell("A2").Comment.Style.Size.SetHeight(20);
            worksheet.Row(2).Style.Font.FontSize = 14;

            // Fill and border are set on A2:I2 before the captions are written; cell styles remain
            // when the values are set afterwards.
            var target = worksheet.Range(worksheet.Cell("A2").Address, worksheet.Cell("I2").Address);
            target.Style.Fill.BackgroundColor = XLColor.Gray;
            target.Style.Border.OutsideBorder = XLBorderStyleValues.Medium;

            worksheet.Cells("A2").Value = Models.AdminComm.Resources.TransactionRes.TransactionEncodeLabel;
            worksheet.Cells("B2").Value = Models.AdminComm.Resources.TransactionRes.TransactionDateLabel;
            worksheet.Cells("C2").Value = Models.AdminComm.Resources.TransactionRes.SubjectLabel;
            worksheet.Cells("D2").Value = Models.AdminComm.Resources.TransactionRes.AuthorityLabel;
            worksheet.Cells("E2").Value = Models.AdminComm.Resources.TransactionRes.ReferralDateLabel;
            worksheet.Cells("F2").Value = Models.AdminComm.Resources.TransactionRes.MsgPendingOn;
            worksheet.Cells("G2").Value = Models.AdminComm.Resources.TransactionRes.LocationCodeLabel;
            worksheet.Cells("H2").Value = Models.AdminComm.Resources.TransactionRes.TransactionStatusLabel;
            worksheet.Cells("I2").Value = Models.AdminComm.Resources.TransactionRes.NoteLabel;
            worksheet.Range(worksheet.Cell("A2").Address, worksheet.Cell("I2").Address).Style
            .Alignment.SetHorizontal(ReportAlignmentType);
            // row starts on the header row and is incremented before each write, so the first
            // transaction lands in row 3.
            int row = 2;
            foreach (var TransactionItem in viewModel)
            {
                row = row += 1;
                worksheet.Cells("A" + row).Value = TransactionItem.TransactionEncode;
                // .Date drops the time of day, so columns B and E show only calendar dates.
                worksheet.Cells("B" + row).Value = TransactionItem.TransactionDate.Date;
                worksheet.Cells("C" + row).Value = TransactionItem.Subject;
                worksheet.Cells("D" + row).Value = TransactionItem.AuthorityName;
                worksheet.Cells("E" + row).Value = TransactionItem.ReferralDate.Date;
                worksheet.Cells("F" + row).Value = TransactionItem.PendingAuthorityName;

                worksheet.Cells("G" + row).Value = TransactionItem.LocationName;
                worksheet.Cells("H" + row).Value = TransactionItem.TransactionStatusName;
                worksheet.Cells("I" + row).Value = TransactionItem.Comment;

                var targitbackground = worksheet.Range(worksheet.Cell("A" + row).Address, worksheet.Cell("I" + row).Address);
                // Status names are compared with the Operational and Closed resource texts, so a
                // match needs the repository to return the same text. Any other status keeps the
                // default fill.
                if (TransactionItem.TransactionStatusName == Models.AdminComm.Resources.ReportInExelHederRes.Operational)
                {
                    targitbackground.Style.Fill.BackgroundColor = XLColor.DarkSalmon;
                }
                else if (TransactionItem.TransactionStatusName == Models.AdminComm.Resources.ReportInExelHederRes.Closed)
                {
                    targitbackground.Style.Fill.BackgroundColor = XLColor.DarkSeaGreen;
                }

                worksheet.Range(worksheet.Cell("A" + row).Address, worksheet.Cell("I" + row).Address).Style
                .Alignment.SetHorizontal(ReportAlignmentType);
            }

            //Set columns to fit contents
            worksheet.Columns("A").AdjustToContents();
            worksheet.Columns("B").AdjustToContents();
            worksheet.Columns("C").AdjustToContents();
            worksheet.Columns("D").AdjustToContents();
            worksheet.Columns("E").AdjustToContents();
            worksheet.Columns("F").AdjustToContents();
            worksheet.Columns("G").AdjustToContents();
            worksheet.Columns("H").AdjustToContents();
            worksheet.Columns("I").AdjustToContents();

            //Save the excel file
            workbook.SaveAs(root);

            // The saved file is read back into memory and deleted, so only the returned bytes
            // remain.
            byte[] bytes = System.IO.File.ReadAllBytes(root);
            System.IO.File.Delete(root);          
            return bytes;
        }
        #endregion Report ReportTransactionTracking
        #endregion Views
    }
}
