/*
 * Serves the employee transaction screens: grid data, add and edit forms, saving, deleting,
 * closing, accepting, updating, update requests and viewing attached files. Each action calls the
 * injected admin-comm API service and turns its response either into a view, or into a Json object
 * carrying IsSuccess and Message. Before posting, Save and the posted RequestUpdate load the
 * content of each attachment from the current user's temporary archive folder. The path is
 * resolved through GetSourceFileAttachment. Posting actions catch exceptions, log them and fall
 * through to a general error reply, so the client always receives Json.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;
using ERPWeb.Areas.AdminComm.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.AdminComm.Resources;
using Models.Base;
using Models.Base.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.AdminComm.Controllers
{
    /// <summary>
    /// Controller actions for employee transactions; the data work happens in the API service, and
    /// this class only prepares models, checks input and shapes responses.
    /// </summary>
    public class EmpTransactionController : BaseController
    {
        /// <summary>
        /// Injected API client used by every data action; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private readonly IApiAdminCommService _apiService;
        #region Constructor
        public EmpTransactionController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }

        #endregion Constructor

        #region Read
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ViewEmployeeTransactions })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Gets Records
        /// </summary>
        /// <param name="request">DataSource request for Grid</param>
        /// <param name="search">Transaction Search</param>
        /// <returns>Json Result of Records</returns>
        public async Task<ActionResult> EmpTransaction_Read([DataSourceRequest] DataSourceRequest request, EmpTransactionSearch search)
        {
            // A grid request with no search fields still gets a usable search object, so the
            // assignments below cannot fail on null.
            if (search == null)
                search = new EmpTransactionSearch();
            // User and location are always taken from the signed-in user and overwrite any values
            // the client sent, so the search is scoped to the caller.
            search.SrchUserCode = CurrentUser.UserCode;
            search.SrchLocationCode = CurrentUser.LocationCode;
            ((QuickSearchModel)search).PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiService.GetEmpTransactionAllSearch(search);
            // The API's paging result is converted back into the Kendo grid format expected by the
            // client.
            PagingResult<EmpTransactionModel> resultSet = response.Response;
            return Json(ConvertPagingResultToDataSourceResult(resultSet), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> EmpTransactionHistories_Read([DataSourceRequest] DataSourceRequest request, int transCode)
        {
            var response = await _apiService.GetEmpTransactionHistories_Read(transCode);
            // A null history list becomes an empty list, so the grid receives zero rows instead of
            // a null data set.
            var resultSet = response.Response ?? new System.Collections.Generic.List<EmpTransactionHistoryModel>();
            return Json(ConvertListResultToDataSourceResult(resultSet), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save Data
        public async Task<ActionResult> Save(int? id)
        {
            // The required privilege depends on the id: null means adding a transaction, any value
            // means editing one. That is why it is checked in code rather than by an attribute.
            AdminCommPrivileges priv = (id == null) ? AdminCommPrivileges.AddEmployeeTransaction : AdminCommPrivileges.EditEmployeeTransaction;
            if (!CheckAuthorization((int)priv))
            {
                return View(UnAuthorized);
            }

            // One client-local timestamp is used for every date field below, so each Gregorian
            // value and its Hijri counterpart describe the same moment.
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            EmpTransactionModel model;
            if (id != null)
            {
                var response = await _apiService.GetEmpTransactionById((int)id);
                model = response.Response;

                // When editing, the loaded transaction's date is replaced with the current time
                // and the modifier fields are stamped; the creation fields are left as loaded.
                model.TransactionDate = clientDateTime;
                model.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }
            else
            {
                model = new EmpTransactionModel();
                // A user without a location gives 0 through GetValueOrDefault.
                model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
                model.TransactionDate = clientDateTime;
                model.TransactionDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }
            // Ajax callers get the partial view for in-page loading; direct navigation gets the
            // full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            else
            {
                return View(model);
            }
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.SaveEmployeeTransaction })]
        public async Task<ActionResult> Save(EmpTransactionModel model)
        {
            // Invalid input is rejected before any file reading or API call.
            if (!ModelState.IsValid)
            {
                return Json(new { IsSuccess = false, Message = GetModelError() });
            }
            try
            {
                // A null or empty attachment list skips file loading entirely.
                if (model.TransactionFiles?.Any() ?? false)
                {
                    //------------------------------------------file attachments
                    var _localStorageManagement = new LocalStorageManagement();
                    model.TransactionFiles.ForEach(p =>
                    {
                        // Paths that resolve outside the user's temp folder come back as null, and
                        // File.Exists returns false for null, so those entries keep their Content
                        // unset and are sent without file bytes.
                        var sourceFilePath = GetSourceFileAttachment(p.FilePath);
                        if (System.IO.File.Exists(sourceFilePath))
                        {
                            //if employee does not upload any attachment, do not need to send file to save
                            p.Content = _localStorageManagement.ReadFile(sourceFilePath);
                        }
                    });
                }

                // The link to the transaction index page travels with the model for use in
                // notifications.
                model.NotificationUrl = Url.Action("Index", "EmpTransaction", new { area = "AdminComm" });

                var response = new WebApiResponse<bool>();
                // A present transaction code means edit, sent together with its id; an absent one
                // means add.
                if (model.EmpTransactionCode.HasValue)
                {
                    int modelId = model.EmpTransactionCode.Value;
                    response = await _apiService.EditEmpTransaction(model, modelId);
                }
                else
                {
                    // Code 0 is set for a new record before it is sent to the add endpoint.
                    model.EmpTransactionCode = 0;
                    response = await _apiService.AddEmpTransaction(model);
                }

                if (response.IsSucceded)
                {
                    // On success the reply also echoes the model's status code and the API's
                    // result value to the client.
                    return Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess, EmpTransactionStatusCode = model.EmpTransactionStatusCode, Result = response.Response });
                }
                else
                {
                    // A failed API call is reported using the API's own message and status code.
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Employee Transaction Error");
            }
            // Reached only when an exception was caught and logged above.
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        protected string GetSourceFileAttachment(string fileName)
        {
            string baseFolder = Path.GetFullPath(Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName));
            string fullPath = Path.GetFullPath(Path.Combine(baseFolder, fileName));
            string basePrefix = baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseFolder : baseFolder + Path.DirectorySeparatorChar;
            // The comparison ignores case because Windows file paths are case-insensitive.
            if (!fullPath.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return fullPath;
        }
        #endregion Save Data

        #region Delete Data
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.DeleteEmployeeTransaction })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // The delete is done entirely by the API; this action only maps its success or
                // failure to Json.
                var response = await _apiService.DeleteEmpTransaction(id);
                if (response.IsSucceded)
                {
                    return Json(new { IsSuccess = true, Message = ValidationMessageRes.DeleteSuccess });
                }
                else
                {
                    return ResponseFailedMessage(response.Message, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Employee Transaction Error");
            }
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion

        #region Show attached file 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ViewEmployeeTransactions, (int)AdminCommPrivileges.EmpTransactionArchive, 2097 })]
        public ActionResult ShowTransactionFile(int code, string filePath)
        {
            try
            {
                // Files are kept in a folder named after the transaction code padded to seven
                // digits (code 42 gives 0000042). Path.GetFileName removes any directory part of
                // filePath, so only the bare file name is looked up in that folder. A null folder
                // setting becomes an empty string.
                string filePathName = Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommEmpTransactionFolder ?? ""), code.ToString("0000000"), Path.GetFileName(filePath));
                // An inline disposition asks the browser to display the file rather than download
                // it; the header uses filePath exactly as supplied.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                // The MIME type is inferred from the file extension, and the whole file is read
                // into memory.
                return new FileContentResult(System.IO.File.ReadAllBytes(filePathName), MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Show Employee Transaction File Error");
            }
            // Any failure, such as a missing file, is logged and returns empty content instead of
            // an error page.
            return Content(string.Empty);
        }
        #endregion Show attached file 

        #region Close Transaction
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.CloseTransaction })]
        public async Task<ActionResult> CloseTransaction(int id, string comment)
        {
            try
            {
                var response = await _apiService.CloseEmpTransaction(id, comment);

                if (response.IsSucceded)
                {
                    return Json(new { IsSuccess = true, Message = EmpTransactionRes.MsgTransactionCloseSuccess });
                }
                else
                {
                    // On failure this action replies with its own fixed close-failed message, not
                    // the API's message.
                    return ResponseFailedMessage(EmpTransactionRes.MsgTransactionCloseFailed, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Close Employee Transaction Error");
            }
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }

        #endregion Close Transaction
        #region Show details
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.ViewEmployeeTransactions, (int)AdminCommPrivileges.EmpTransactionArchive, 2097 })]
        public async Task<ActionResult> Details(int id, bool isReferral)
        {
            // The receiving update is done first and its result is ignored; the details are loaded
            // only after it completes.
            await _apiService.UpdateTransactionHistoryReceiving(id);

            var response = await _apiService.GetEmpTransactionDetails(id, isReferral);
            // A null API result gives an empty model, so the view still renders.
            var model = response.Response ?? new EmpTransactionModel(); 
            // The referral flag for the view comes from the model's last-step-in-track value, not
            // from the isReferral parameter.
            ViewBag.IsReferral = model.IsLastStepInTrack;
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        #endregion Show details

        #region Accept Request 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AcceptTransaction })]
        public async Task<ActionResult> AcceptTransaction(int id)
        {
            var response = await _apiService.GetTransactionMinDetail(id);
            // A null API result gives an empty model, so the accept form still renders.
            var model = response.Response ?? new EmpTransactionModel();

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AcceptTransaction })]
        public async Task<ActionResult> AcceptTransaction(EmpTransactionModel model)
        {
            try
            {
                // The employee depends on RoutingType: for 1 the employee chosen on the form is
                // used; otherwise the signed-in user's employee code is used, or 0 if the user has
                // none. Since ?? binds tighter than ?:, the fallback applies only to the else
                // branch.
                var acceptModel = new AcceptTransactionModel
                {
                    EmpTransactionCode = model.EmpTransactionCode ?? 0,
                    RoutingType = model.RoutingType,
                    TrackCode = model.TrackCode,
                    UserTypeCode = model.UserTypeCode,
                    Comment = model.Comment,
                    EmployeeCode = (model.RoutingType == 1) ? model.EmployeeCode : CurrentUser.EmployeeCode ?? 0,
                    NotificationUrl = Url.Action("Index", "EmpTransaction", new { area = "AdminComm" })
                };
                // Only the fields copied into the accept model are sent to the API, not the whole
                // transaction model.
                var response = await _apiService.EmpAcceptTransaction(acceptModel);
                if (response.IsSucceded)
                {
                    return Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess, Result = response.Response });
                }
                else
                {
                    // A failed accept reports the generic save-failed message with the API's
                    // status code.
                    return ResponseFailedMessage(ValidationMessageRes.SaveFailed, response.StatusCode);
                }

            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Accept Employee Transaction Error");
            }
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion Accept Request 

        #region Start Update Transaction 
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AcceptTransaction })]
        public async Task<ActionResult> UpdateTransaction(int id)
        {
            var response = await _apiService.PrepareUpdateTransaction(id);
            // A null API result gives an empty custom data model before its transaction detail is
            // read.
            var resultSet = response.Response ?? new UpdateTransactionCustomDataModel();
            var model = resultSet.EmpTransactionDetail;
            // The track levels are passed to the view only for RoutingType 1, which is also the
            // case where the form's employee is used on post.
            if (model.RoutingType == 1)
            {
                ViewBag.UserLevels = resultSet.TrackDetailList;
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.AcceptTransaction })]
        public async Task<ActionResult> UpdateTransaction(EmpTransactionModel model)
        {
            // An update must carry a comment; without one it is rejected before anything is built
            // or sent.
            if (string.IsNullOrEmpty(model.Comment))
            {
                return Json(new { IsSuccess = false, Message = EmpTransactionRes.CommentRequired });
            }
            // The same mapping as the accept post, including the RoutingType rule for the
            // employee, but sent to the update endpoint. It is built outside the try block.
            var acceptModel = new AcceptTransactionModel
            {
                EmpTransactionCode = model.EmpTransactionCode ?? 0,
                RoutingType = model.RoutingType,
                TrackCode = model.TrackCode,
                UserTypeCode = model.UserTypeCode,
                Comment = model.Comment,
                EmployeeCode = (model.RoutingType == 1) ? model.EmployeeCode : CurrentUser.EmployeeCode ?? 0,
                NotificationUrl = Url.Action("Index", "EmpTransaction", new { area = "AdminComm" })
            };
            try
            {
                var response = await _apiService.UpdateEmpTransaction(acceptModel);
                if (response.IsSucceded)
                {
                    return Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess, Result = response.Response });
                }
                else
                {
                    return ResponseFailedMessage(ValidationMessageRes.SaveFailed, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Request Update Employee Transaction Error");
            }
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion Start Update Transaction 

        #region Request Update Transaction
        public async Task<ActionResult> RequestUpdate(int id)
        {
            // As in Details, the receiving update is done and its result ignored before the
            // minimal transaction detail is loaded.
            await _apiService.UpdateTransactionHistoryReceiving(id);
            
            var response = await _apiService.GetTransactionMinDetail(id);
            var model = response.Response ?? new EmpTransactionModel();

            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommPrivileges.SaveEmployeeTransaction })]
        public async Task<ActionResult> RequestUpdate(EmpTransactionModel model)
        {
            // An update request needs either body text or at least one attachment; the comment is
            // checked only after this.
            if (string.IsNullOrEmpty(model.Body) &&
                !(model.TransactionFiles?.Any() ?? false))
            {
                return Json(new { IsSuccess = false, Message = EmpTransactionRes.MsgSelectAtLeastAttachementOrTransactionContent });
            }
            if (string.IsNullOrEmpty(model.Comment))
            {
                return Json(new { IsSuccess = false, Message = EmpTransactionRes.CommentRequired });
            }

            try
            {
                // Attachments go through the same folder-checked loading as Save, so files outside
                // the user's temp folder are sent without content.
                if (model.TransactionFiles?.Any() ?? false)
                {
                    //------------------------------------------file attachments
                    var _localStorageManagement = new LocalStorageManagement();
                    model.TransactionFiles.ForEach(p =>
                    {
                        var sourceFilePath = GetSourceFileAttachment(p.FilePath);
                        if (System.IO.File.Exists(sourceFilePath))
                        {
                            //if employee does not upload any attachment, do not need to send file to save
                            p.Content = _localStorageManagement.ReadFile(sourceFilePath);
                        }
                    });
                }
                // Only the code, comment, body, status, notification link and files are forwarded;
                // other model fields are not sent.
                var updateTransaction = new UpdateRequestTransactionModel
                {
                    EmpTransactionCode = model.EmpTransactionCode ?? 0,
                    Comment = model.Comment,
                    Body = model.Body,
                    EmpTransactionStatusCode = model.EmpTransactionStatusCode,
                    NotificationUrl = Url.Action("Index", "EmpTransaction", new { area = "AdminComm" }),
                    TransactionFiles = model.TransactionFiles
                };
                // Success returns the API result to the client; failure uses the generic
                // save-failed message with the API's status code.
                var response = await _apiService.EmpTransRequestUpdate(updateTransaction);
                if (response.IsSucceded)
                {
                    return Json(new { IsSuccess = true, Message = ValidationMessageRes.SaveSuccess, Result = response.Response });
                }
                else
                {
                    return ResponseFailedMessage(ValidationMessageRes.SaveFailed, response.StatusCode);
                }
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Employee Transaction Error");
            }
            return Json(new { IsSuccess = false, Message = ValidationMessageRes.GeneralError });
        }
        #endregion Request Update Transaction
    }
}
