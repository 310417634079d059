/*
 * Serves the outgoing-transaction screens of the AdminComm area: a searchable grid, add/edit
 * forms, delete, attachment viewing and a list of users per authority. Each action reads the
 * signed-in user's authorities and location from CurrentUser and the AC mode from AppSettings,
 * then passes them to IApiAdminCommService, which does the loading and saving. Save and SaveAC
 * come as GET/POST pairs: the GET loads a prepared model and lookup lists into ViewBag, and the
 * POST validates the model, attaches file contents from the user's temp folder, calls add or edit,
 * and then tells AdminCommHub to push the active transaction list. Requests for attachments and
 * uploaded files go through IsInsideFolder, so a file name cannot point outside its folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Mvc;
using System.Linq;
using System.Threading.Tasks;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using BLL.Base;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.IO;
using System.Web.Optimization;
using Models.Base;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Hubs;
using Models.AdminComm;
using Models.Common;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    public class OutgoingTransactionController : BaseController
    {
        /// <summary>
        /// Holds the service that every data call in this controller goes through. It is set once
        /// by the constructor.
        /// </summary>
        private readonly IApiAdminCommService _apiService;

        public OutgoingTransactionController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        /// <summary>
        /// index
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.OutgoingTransaction })]
        public ActionResult Index(TransactionSearch search)
        {
            // Several values below read the first authority, so a user with no authorities gets a
            // message view instead.
            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });
            }
            // AuthorityKind 2 drives both export and revoke. Export is allowed for everyone in
            // Mode3, or in any mode for a holder of such an authority. Revoke needs Mode2 and such
            // an authority together.
            var isAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 2);
            ViewBag.CanExportTransaction = (AppSettings.ACMode == (int)EnumDefine.AC_Mode_Type.Mode3) || isAcAuthority;
            ViewBag.IsMainLocation = CurrentUser.IsMainLocation;
            ViewBag.LocationCode = CurrentUser.LocationCode;
            ViewBag.CanRevokeTransaction = (AppSettings.ACMode == (int)EnumDefine.AC_Mode_Type.Mode2) && isAcAuthority;
            // First() cannot throw here, because the guard above returns when the list is null or
            // empty.
            ViewBag.UserAuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
            ViewBag.IsACMode = AppSettings.ACMode == (int)EnumDefine.AC_Mode_Type.Mode2;
            ViewBag.IsCeoAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 1);
            ViewBag.IsAcAuthority = CurrentUser.UserAuthorities.Any(p => p.AuthorityKind == 2);

            return View(search);
        }

        public async Task<ActionResult> OutgoingTransaction_Read([DataSourceRequest] DataSourceRequest request, TransactionSearch search)
        {
            // A grid request may bind no search fields at all, so an empty filter is used in that
            // case.
            if (search == null)
            {
                search = new TransactionSearch();
            }
            // These values are always taken from the server-side user and settings, so anything
            // the client posted for them is replaced.
            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => (int?)p.AuthorityCode);
            search.SrchACMode = AppSettings.ACMode;

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            // A null service response becomes an empty paging result, so the grid shows no rows
            // instead of failing.
            var result = (await _apiService.GetOutgoingTransactionSearch(search)).Response ?? new PagingResult<TransactionModel>();

            return Json(this.ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

        }

        public async Task<ActionResult> Save(int? id, bool isExternal)
        {
            // A missing id means a new transaction, so the add privilege is checked. Any id means
            // edit, so the edit privilege is checked.
            var authority = id == null ? AdminCommPrivileges.AddOutgoingTransaction : AdminCommPrivileges.EditOutgoingTransaction;
            if (!CheckAuthorization((int)authority))
            {
                return View(UnAuthorized);
            }
            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });
            }

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // A null location code is sent as 0. A null response is replaced by an empty prepare
            // model, so the lookups below come out null.
            var transactionObject = (await _apiService.GetOutgoingTransactionPrepareForSave(id, CurrentUser.LocationCode.GetValueOrDefault())).Response ?? new OutgoingTransactionPrepareSaveModel();
            var model = transactionObject.TransactionGetByIdDto;

            // When editing, the transaction date is reset to the client's current time, and the
            // modification stamp is filled in. Hijri copies are derived from the same instant.
            if (id != null)
            {
                model.TransactionDate = clientDateTime;
                model.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // A transaction that was loaded as Rejected is marked as an update request. The
                // POST Save reads this flag to report the Rejected status back.
                model.IsUpdateRequest = model.TransactionStatusCode == (int)EnumDefine.TransactionStatusType.Rejected;
            }
            else
            {
                // A new transaction belongs to the user's first authority and current location,
                // and keeps the external/internal choice passed in.
                model.AuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
                model.LocationCode = CurrentUser.LocationCode;
                model.TransactionDate = clientDateTime;
                model.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.IsExternal = isExternal;
            }

            ViewBag.UserAuthorities = transactionObject.UserAuthorities;
            ViewBag.ActionTypes = transactionObject.ActionTypes;

            // An AJAX caller, such as a popup window, gets only the partial view. A normal
            // navigation gets the full view with layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.AddOrEditOutgoingTransaction })]
        public async Task<ActionResult> Save(TransactionModel model)
        {
            // The privilege is checked here as well as by the attribute, and the user must still
            // have authorities.
            if (!CheckAuthorization((int)AdminCommPrivileges.AddOrEditOutgoingTransaction))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });
            }

            // In Mode2 a save needs an AC authority code for the user's location. A value of 0
            // stops the save with a message view.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)EnumDefine.AC_Mode_Type.Mode2)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation
                });
            }

            if (!ModelState.IsValid)
            {
                return Json(new { propertyIsValid = false, Responsetext = GetModelError() });
            }

            try
            {
                // Each attached file name is rejected if it contains any of , + @ ? &, and the
                // save stops at the first match.
                foreach (var item in model.TransactionFiles ?? new List<TransactionFileModel>())
                {
                    string[] symbol = { ",", "+", "@", "?", "&" };
                    foreach (var s in symbol)
                    {
                        if (item.FilePath.Contains(s))
                        {
                            return Json(new { propertyIsValid = false, Responsetext = Resources.ValidationMessageRes.FileContainSymboleNotValid });
                        }
                    }
                }


                // File contents are read on the server from the user's temp archive folder. If
                // GetSourceFileAttachment returns null or the file is missing, File.Exists is
                // false and Content is left unset.
                if (model.TransactionFiles?.Any() == true)
                {
                    var local = new LocalStorageManagement();
                    model.TransactionFiles.ForEach(p =>
                    {
                        var localFilePath = GetSourceFileAttachment(p.FilePath);
                        if (System.IO.File.Exists(localFilePath))
                        {
                            p.Content = local.ReadFile(localFilePath);
                        }
                    });
                }
                // These fields come from server state and overwrite any posted values. The
                // notification link points to the TransactionFlow index.
                model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" });
                model.MainLocationCode = AppSettings.MainLocationCode;
                model.CurrentUserLocationCode = CurrentUser.LocationCode;
                model.IsMainLocation = CurrentUser.IsMainLocation;
                model.AuthorityExportCode = CurrentUser.ACAuthorityCode;
                model.UserAuthorityCode = CurrentUser.UserAuthorityCode;
                WebApiResponse<bool> response = new WebApiResponse<bool>();
                // A null TransactionCode means add, and the code is set to 0 before the call.
                // Otherwise the existing code is passed to the edit call.
                if ((model.TransactionCode) != null)
                {
                    var code = (int)model.TransactionCode;
                    response = await _apiService.EditOutgoingTransaction(model, code);
                }
                else
                {
                    model.TransactionCode = 0;
                    response = await _apiService.AddOutgoingTransaction(model);
                }


                if (response.IsSucceded)
                {
                    // Only a successful save triggers the hub refresh of active in/out
                    // transactions.
                    AdminCommHub.GetActiveInOutTransactions(true);
                }

                // Reported status: a Temporary transaction stays Temporary. Otherwise an update
                // request, one that was Rejected when loaded in GET Save, reports Rejected, and
                // everything else reports New.
                var status = model.TransactionStatusCode == (int)EnumDefine.TransactionStatusType.Temporary
                    ? (int)EnumDefine.TransactionStatusType.Temporary :
                    (model.IsUpdateRequest == true
                        ? (int)EnumDefine.TransactionStatusType.Rejected
                        : (int)EnumDefine.TransactionStatusType.New);
                return response.IsSucceded ? Json(new { Result = true, ResponseText = Resources.ValidationMessageRes.SaveSuccess, Status = status, IsExternal = response.Response }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the full stack text, and the caller gets the generic
                // error JSON below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), (LogInterface.LogCategory)(int)(LogError.Error), "Save Transaction Error");
            }
            return Json(new { Result = false, ResponseText = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds the path of an uploaded file inside the current user's temp archive folder. It
        /// returns null when the combined path would land outside that folder.
        /// </summary>
        protected string GetSourceFileAttachment(string fileName)
        {
            var folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName);
            var path = Path.Combine(folder, fileName);
            return IsInsideFolder(folder, path) ? path : null;
        }

        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// AJAX
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DeleteOutgoingTransaction })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The AC mode is passed along so the service can apply mode-specific delete rules.
                // A failed response goes through ResponseFailedMessage with its status code.
                var response = await _apiService.DeleteOutgoingTransaction(id, AppSettings.ACMode);
                return response.IsSucceded ? Json(new { Result = true, ResponseText = Resources.ValidationMessageRes.DeleteSuccess }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), (LogInterface.LogCategory)(int)(LogError.Error), "Delete Transaction Error");
            }
            return Json(new { Result = false, ResponseText = Resources.ValidationMessageRes.GeneralError });
        }

        public ActionResult ShowTransactionFile(int code, string filePath)
        {
            try
            {
                // Attachments are stored under a folder named by the transaction code padded to
                // seven digits, so code 42 maps to 0000042.
                var folder = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommTransactionFolder ?? ""), code.ToString("0000000"));
                var file = Path.Combine(folder, filePath);
                // A file name that resolves outside the transaction folder gets an empty response,
                // the same as an error.
                if (!IsInsideFolder(folder, file))
                {
                    return Content(string.Empty);
                }
                // The header is set to inline so the browser displays the file instead of
                // downloading it. The whole file is read into memory, and its MIME type is
                // inferred from the extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(file), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), (LogInterface.LogCategory)(int)(LogError.Error), "Show Transaction File Error");
            }
            return Content(string.Empty);
        }

        public ActionResult ShowEmpTransactionFile(int code, string filePath)
        {
            try
            {
                // Unlike ShowTransactionFile, the configured employee folder is used as given,
                // without Server.MapPath, and it gets the same seven-digit code subfolder.
                var folder = Path.Combine(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? "", code.ToString("0000000"));
                var file = Path.Combine(folder, filePath);
                if (!IsInsideFolder(folder, file))
                {
                    return Content(string.Empty);
                }
                // Passing a download name makes MVC send the file as an attachment with that name.
                return File(file, MimeMapping.GetMimeMapping(filePath), filePath);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), (LogInterface.LogCategory)(int)(LogError.Error), "Show Emp Transaction File Error");
            }
            return Content(string.Empty);
        }

        /// <summary>
        /// AC variant of the edit form. The add or edit privilege is chosen the same way as in
        /// Save.
        /// </summary>
        public async Task<ActionResult> SaveAC(int? id, bool isExternal)
        {
            var authority = id == null ? AdminCommPrivileges.AddOutgoingTransaction : AdminCommPrivileges.EditOutgoingTransaction;
            if (!CheckAuthorization((int)authority))
            {
                return View(UnAuthorized);
            }

            if (CurrentUser.UserAuthorities == null || CurrentUser.UserAuthorities.Count == 0)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });
            }
            var authorityM = CurrentUser.UserAuthorities.First();
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            // The prepare call also receives the isExternal flag and the code of the user's first
            // authority, so the service can build the AC-specific model.
            var transactionsObject = (await _apiService.GetOutgoingTransactionPrepareForSaveAC(id, CurrentUser.LocationCode.GetValueOrDefault(), isExternal, authorityM.AuthorityCode)).Response ?? new OutgoingTransactionPrepareSaveModel();
            var model = transactionsObject.TransactionGetByIdDto;

            // Only an edit is stamped with modification data here. For a new transaction the model
            // is used as the service returned it.
            if (id != null)
            {
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }

            ViewBag.ActionTypes = transactionsObject.ActionTypes;
            ViewBag.UserAuthorities = transactionsObject.UserAuthorities;
            ViewBag.ACMode = AppSettings.ACMode;

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.AddOrEditOutgoingTransaction })]
        public async Task<ActionResult> SaveAC(TransactionModel model)
        {
            // Only a null authority list is rejected here.
            if (CurrentUser.UserAuthorities == null)
            {
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgUserAuthorityUndefined
                });
            }

            // In Mode2 without an AC authority the save is always refused. The message names the
            // CEO authority when that code is also 0, and otherwise names the AC authority.
            if (CurrentUser.ACAuthorityCode == 0 && AppSettings.ACMode == (int)EnumDefine.AC_Mode_Type.Mode2)
            {
                if (CurrentUser.CEOAuthorityCode == 0)
                {
                    return View("_ShowMessage", new WindowMessage
                    {
                        Message = Resources.ValidationMessageRes.MsgCEOAuthorityUndefinedForLocation
                    });
                }
                return View("_ShowMessage", new WindowMessage
                {
                    Message = Resources.ValidationMessageRes.MsgACAuthorityUndefinedForLocation
                });
            }

            if (!ModelState.IsValid)
            {
                return Json(new { propertyIsValid = false, Responsetext = GetModelError() });
            }
            // Runs the same file-name symbol check and temp-folder content loading as Save, before
            // the try block.
            foreach (var item in model.TransactionFiles ?? new List<TransactionFileModel>())
            {
                string[] symbol = { ",", "+", "@", "?", "&" };
                foreach (var s in symbol)
                {
                    if (item.FilePath.Contains(s))
                    {
                        return Json(new { propertyIsValid = false, Responsetext = Resources.ValidationMessageRes.FileContainSymboleNotValid });
                    }
                }
            }

            if (model.TransactionFiles?.Any() == true)
            {
                var local = new LocalStorageManagement();
                model.TransactionFiles.ForEach(p =>
                {
                    var localFilePath = GetSourceFileAttachment(p.FilePath);
                    if (System.IO.File.Exists(localFilePath))
                    {
                        p.Content = local.ReadFile(localFilePath);
                    }
                });
            }

            try
            {
                model.NotificationUrl = Url.Action("Index", "TransactionFlow", new { area = "AdminComm" });
                WebApiResponse<bool> response = new WebApiResponse<bool>();
                // Add or edit is chosen by TransactionCode, as in Save, but the AC service calls
                // are used and no location or authority fields are filled in.
                if ((model.TransactionCode) != null)
                {
                    var code = (int)model.TransactionCode;
                    response = await _apiService.EditACOutgoingTransaction(model, code);
                }
                else//add 
                {
                    model.TransactionCode = 0;
                    response = await _apiService.AddACOutgoingTransaction(model);
                }

                if (response.IsSucceded)
                {
                    AdminCommHub.GetActiveInOutTransactions(true);
                }

                // Unlike Save, the status returned is the one posted in the model. The service
                // result is returned under the member name Response.
                return response.IsSucceded ? Json(new { Result = true, ResponseText = Resources.ValidationMessageRes.SaveSuccess, Status = model.TransactionStatusCode, response.Response }) : ResponseFailedMessage(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), (LogInterface.LogCategory)(int)(LogError.Error), "Save Transaction Error");
            }
            return Json(new { Result = false, ResponseText = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Renders the partial that lists an authority's users. The code is put in ViewBag so the
        /// grid can send it back to AuthorityUsers_Read.
        /// </summary>
        public ActionResult AuthorityUsers(int? authorityCode)
        {
            ViewBag.AuthorityCode = authorityCode;

            return PartialView();
        }

        public async Task<ActionResult> AuthorityUsers_Read([DataSourceRequest] DataSourceRequest request, int? authorityCode)
        {
            // With no authority selected, the grid gets an empty result instead of a service call.
            if (authorityCode == null)
            {
                return Json((new List<SecurityUserModel>()).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }

            // A null service response becomes an empty list. ToDataSourceResult then applies the
            // grid's paging, sorting and filtering in memory.
            var result = (await _apiService.GetAuthorityUsers((int)authorityCode)).Response ?? new List<SecurityUserModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
    }
}
