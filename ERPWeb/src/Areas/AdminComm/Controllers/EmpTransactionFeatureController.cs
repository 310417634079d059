/*
 * Lets a user refer an employee transaction onward as a new correspondence. The GET action checks
 * permission and asks the admin-comm service to prepare the referral. It then builds a
 * TransactionModel dated with the client's local time and puts the service's lookup lists in
 * ViewBag for the view. Two grid actions return the transaction's earlier attachments and
 * comments. The POST action checks access again, loads each listed file from its server folder,
 * and passes the model to the service to save.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Models.Base.Resources;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.AdminComm;
using BLL.Base;
using System.IO;
using ERPWeb.WebModels;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Helper;
using DALTATO.Integration.Dto;
using System.Collections.Generic;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class EmpTransactionFeatureController : ERPWeb.Controllers.BaseController
    {
        /// <summary>
        /// Every action reads or saves its data through this service client.
        /// </summary>
        private readonly IApiAdminCommService _apiService;

        public EmpTransactionFeatureController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        [Audit]
        public async Task<ActionResult> EmpTransactionReferral(int id)
        {
            // Permission is checked before anything else, so unauthorized users never reach the
            // service call.
            if (!CheckAuthorization(2097))
                return View(UnAuthorized);

            // The model below takes the user's first authority, so a user with no authority list
            // gets a message instead of a form.
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });


            // A missing location code is sent as 0.
            var response = await _apiService.GetPrepareEmpTransactionReferral(id, CurrentUser.LocationCode.GetValueOrDefault());
            var prepareEmpTransactionReferral = response.Response;


            // All dates on the model, Gregorian and Hijri, come from this one client-local
            // timestamp.
            DateTime currentDateTime = GetClientDateTime(DateTime.UtcNow);

            var model = new TransactionModel
            {
                AuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode,
                LocationCode = CurrentUser.LocationCode.GetValueOrDefault(),
                TransactionDate = currentDateTime,
                TransactionDateHijri = currentDateTime.ConvertDateToHijri(),
                CreatedBy = CurrentUser.UserCode,
                CreationDate = currentDateTime,
                CreationDateHijri = currentDateTime.ConvertDateToHijri(),
                Body = prepareEmpTransactionReferral.EmpTransactionBody,
                Subject = prepareEmpTransactionReferral.EmpTransactionSubject,
                PriorityDegreeCode = prepareEmpTransactionReferral.PriorityDegreeCode,
                EmpTransactionCode = prepareEmpTransactionReferral.EmpTransactionCode,
                IsExternal = false
            };

            // Users in general mode, or users holding a communication-kind authority, give the
            // transaction status 4 and a full number. The number is made from their authority
            // serial, a two-digit year and the prepared serial. Anyone else gets status 2 and no
            // number.
            if (AppSettings.ACMode == (byte)ApplicationMode.General || CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == (byte)AuthorityType.Communication))
            {
                // The year is stored as two digits, so 2025 % 100 gives 25, which fits in a byte.
                var year = (byte)(currentDateTime.Year % 100);
                model.TransactionStatusCode = 4;
                model.AuthoritySerial = CurrentUser.UserAuthorities.First().AuthoritySerial;
                model.TransactionYear = year;
                model.TransactionSerial = prepareEmpTransactionReferral.TransactionSerial;
            }
            else
                model.TransactionStatusCode = 2;

            ViewBag.OldAttachmentCount = prepareEmpTransactionReferral.OldAttachmentCount;
            ViewBag.UserAuthorities = prepareEmpTransactionReferral.UserAuthoritiesList;
            ViewBag.Authorities = prepareEmpTransactionReferral.LocationAuthoritiesList;
            ViewBag.ActionTypes = prepareEmpTransactionReferral.ActionTypesList;

            // Ajax requests get the partial view without the page layout.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Kendo applies the grid request's paging, sorting and filtering to the service's list,
        /// and GET is allowed for the read.
        /// </summary>
        public async Task<ActionResult> EmpTransactionOldAttachments_Read([DataSourceRequest] DataSourceRequest request, int empTransactionCode)
        {
            var response = await _apiService.GetEmpTransactionOldAttachments(empTransactionCode);
            var empTransactionFiles = response.Response;

            return Json(empTransactionFiles.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> EmpTransactionOldComments_Read([DataSourceRequest] DataSourceRequest request, int empTransactionCode)
        {
            var response = await _apiService
                .GetEmpTransactionComments(empTransactionCode, null);
            var empTransactionComments = response.Response;

            return Json(empTransactionComments.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public async Task<ActionResult> EmpTransactionReferral(TransactionModel model)
        {
            if (!CheckAuthorization(2097))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            // In education mode the user's location must have an AC authority, and 0 means none is
            // set.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (byte)ApplicationMode.Education)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgACAuthorityUndefinedForLocation });

            // From this point failures go back as JSON rather than as a view.
            if (!ModelState.IsValid) return Json(new { success = false, message = GetModelError() });

            try
            {
                // Each listed file's bytes are read into its Content, so the model sent to the
                // service carries the files themselves.
                if (model.TransactionFiles?.Any() == true)
                {
                    var _localStorageManagement = new LocalStorageManagement();
                    model.TransactionFiles.ForEach(p =>
                    {
                        // Files taken from the original transaction are in its folder, named by
                        // the code padded to seven digits (42 becomes "0000042"). Other files come
                        // from the user's temporary archive folder.
                        var baseFolder = p.FromEmpTrans
                            ? Server.MapPath(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder +
                                             model.EmpTransactionCode.GetValueOrDefault().ToString("0000000"))
                            : Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
                        // GetFullPath resolves ".." segments, so the check below sees the real
                        // target.
                        var filePath = Path.GetFullPath(Path.Combine(baseFolder, p.FilePath));
                            
                        // A file outside its base folder, or one that does not exist, keeps its
                        // content unchanged and does not stop the save.
                        if (IsInsideFolder(baseFolder, filePath) && System.IO.File.Exists(filePath))
                            p.Content = _localStorageManagement.ReadFile(filePath);
                    });
                }

                // The AC authority always comes from the current user, replacing whatever value
                // was posted.
                model.ACAuthorityCode = CurrentUser.ACAuthorityCode;
                var response = await _apiService.SaveEmpTransactionReferral(model);
                var isUserOut = response.Response;
                var message = response.IsSucceded ? ValidationMessageRes.SaveSuccess
                    : ValidationMessageRes.SaveFailed;
                return Json(new { success = response.IsSucceded, message, model.TransactionStatusCode, isUserOut });
            }
            catch (Exception ex)
            {
                // The exception is logged, and the client gets the general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DAL, "Save Transaction Error", false);
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The base folder ends in exactly one separator, so a base of C:\T\a accepts C:\T\a\f.pdf
        /// but rejects C:\T\ab\f.pdf, and case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            var basePath = Path.GetFullPath(baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

    }
}
