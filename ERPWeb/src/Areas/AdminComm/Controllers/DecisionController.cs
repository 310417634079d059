/*
 * Handles decisions: lists them for the user's authorities and location, reads their locations and
 * authorities, builds add and edit forms, saves with attached files, deletes, fetches the next
 * serial and shows stored decision files. Actions take the signed-in user's authorities, locations
 * and codes from CurrentUser and pass them to the injected admin-comm API service, which holds the
 * data. The GET Save stamps audit fields and defaults on the form model. The POST Save loads each
 * listed file from the user's temporary folder into the model before sending it. File paths from
 * the client are joined to a base folder and checked with IsUnderFolder before any file is read.
 */
namespace ERPWeb.Areas.AdminComm.Controllers
{
    using BLL.Base;
    using BLL.Common;
    using ERPWeb.Areas.AdminComm.IServices;
    using ERPWeb.Controllers;
    using ERPWeb.Helper;
    using ERPWeb.WebModels;
    using Kendo.Mvc.UI;
    using Models.AdminComm;
    using Models.AdminComm.Resources;
    using Models.Base;
    using Models.Base.Resources;
    using Models.Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Web;
    using System.Web.Mvc;
    using Kendo.Mvc.Extensions;
    using DALTATO.Integration.Dto;
    using DALTATOArchitectureBase.Paging;

    public class DecisionController : BaseController
    {
        #region Fields
        private readonly IApiAdminCommService _apiService;
        #endregion

        #region Constructor
        public DecisionController(IApiAdminCommService adminCommService)
        {
            _apiService = adminCommService;
        }
        #endregion

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.Decision })]
        public ActionResult Index(string SrchNotificationCode)
        {
            // Users with no authorities see a message view instead of the list, because the grid
            // filters decisions by those authorities.
            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            // When the page is opened from a notification link, the encrypted code in the query
            // string is decrypted, and the result must be an integer. That notification is then
            // marked read for this user at the client's local time.
            if (!string.IsNullOrEmpty(SrchNotificationCode))
            {
                var decryptedNotificationCode = Convert.ToInt32(EncryptionManager.DecryptUrl(SrchNotificationCode));
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                var notificationRepo = new NotificationRepository(ConnectionString, CurrentLanguage);
                notificationRepo.MarkAsRead(decryptedNotificationCode, CurrentUser.UserCode, clientDateTime);
            }

            return View();
        }

        public async Task<ActionResult> Decision_Read([DataSourceRequest] DataSourceRequest request, DecisionSearch search)
        {
            // The binder may supply no search object, so a blank one is created. The user's
            // authority codes, location and grid paging then overwrite whatever the client sent
            // for those fields.
            search ??= new DecisionSearch();
            search.MyAuthoritiesIdz = CurrentUser.UserAuthorities.Select(p => p.AuthorityCode).ToList();
            search.SrchLocationCode = CurrentUser.LocationCode;
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiResult = await _apiService.GetAllDecisionSearch(search);
            var result = apiResult.Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> DecisionLocations_Read([DataSourceRequest] DataSourceRequest request, int? decisionCode)
        {
            DecisionCustomSearch search = new DecisionCustomSearch
            {
                DecisionCode = decisionCode,
                UserLocations = CurrentUser.UserLocations?.Select(s => s.LocationCode).ToList()
            };

            // The API returns the whole list, and ToDataSourceResult pages, sorts and filters it
            // in memory. A null response becomes an empty list, so the grid gets zero rows.
            var apiResult = await _apiService.GetDecisionLocations(search);
            var result = apiResult.Response;
            result ??= new List<DecisionLocationModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike the locations read, the location codes here come from the lstLocations list
        /// posted by the client, not from the user's own locations. A null list leaves
        /// UserLocations null.
        /// </summary>
        public async Task<ActionResult> DecisionAuthorities_Read([DataSourceRequest] DataSourceRequest request, int? decisionCode, List<DecisionLocationModel> lstLocations)
        {
            DecisionCustomSearch search = new DecisionCustomSearch
            {
                DecisionCode = decisionCode,
                UserLocations = lstLocations?.Select(s => s.LocationCode).ToList()
            };

            var apiResult = await _apiService.GetDecisionAuthorities(search);
            var result = apiResult.Response;
            result ??= new List<DecisionAuthorityModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Save(int? id)
        {
            // Add and edit need different privileges, picked by whether an id is given, so the
            // check is made in code rather than by attribute.
            AdminCommPrivileges privilege = id == null ? AdminCommPrivileges.DecisionAdd : AdminCommPrivileges.DecisionEdit;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            if (CurrentUser.UserAuthorities == null)
                return View("_ShowMessage", new WindowMessage { Message = ValidationMessageRes.MsgUserAuthorityUndefined });

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            DecisionModel model;

            // For an edit, a missing record yields a blank model. The modification fields are
            // stamped with the current user and the client time, in both Gregorian and Hijri form.
            if (id != null)
            {
                var apiResult = await _apiService.GetDecisionById(id.GetValueOrDefault());
                model = apiResult.Response ?? new DecisionModel();
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
            }
            else
            {
                model = new DecisionModel();
                model.DecisionDate = clientDateTime;
                model.DecisionDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                // Only the last two digits of the year are kept in a byte, so a year ending in 07
                // stores 7.
                model.DecisionYear = (byte)(clientDateTime.Year % 100);
                model.CreatedBy = CurrentUser.UserCode;
                model.CreationDate = clientDateTime;
                model.CreationDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime);
                model.LocationCode = CurrentUser.LocationCode.GetValueOrDefault();
                // The first of the user's authorities becomes the default owning authority. New
                // decisions start as drafts, which need no serial.
                model.AuthorityCode = CurrentUser.UserAuthorities.First().AuthorityCode;
                model.IsDraft = true;
            }

            // The user's authorities at their location are passed to the form through ViewBag.
            WebApiResponse<List<AuthorityModel>> authorities = await _apiService.GetUserAuthorities(CurrentUser.UserCode, CurrentUser.LocationCode.GetValueOrDefault());
            ViewBag.UserAuthorities = authorities.Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionSave })]
        public async Task<ActionResult> Save(DecisionModel model)
        {

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }

            // A decision that is not a draft must carry a serial; a draft may be saved without
            // one.
            if (!model.IsDraft && string.IsNullOrWhiteSpace(model.DecisionSerial))
            {
                return Json(new { success = false, message = DecisionRes.DecisionSerialRequired });
            }
            try
            {
                EmailTemplateModel emailTemplate = new EmailTemplateModel();

                // Each attached file is looked up in the user's temporary folder, and if it exists
                // its bytes are loaded into Content so the API receives the data. A missing file,
                // or a name that resolves outside that folder and so gives a null path for which
                // File.Exists is false, is left without content.
                if (model.DecisionFiles?.Any() == true)
                {
                    var _localStorageManagement = new LocalStorageManagement();
                    model.DecisionFiles.ForEach(p =>
                    {
                        string fileSrc = GetSourceFileAttachment(p.FilePath);
                        if (System.IO.File.Exists(fileSrc))
                        {
                            p.Content = _localStorageManagement.ReadFile(fileSrc);
                        }
                    });
                }

                // The URL of this controller's Index action in the AdminComm area is stored on the
                // model as its notification link.
                model.NotificationUrl = Url.Action("Index", "Decision", new { area = "AdminComm" });
                WebApiResponse<bool> apiResult = new WebApiResponse<bool>();

                // A null DecisionCode means an add, with the key sent as 0; otherwise the decision
                // with that code is edited. On success the API's boolean response is returned to
                // the caller.
                if (model.DecisionCode != null)
                {
                    var decisionCode = model.DecisionCode!.Value;
                    apiResult = await _apiService.EditDecision(model, decisionCode);
                }
                else
                {
                    model.DecisionCode = 0;
                    apiResult = await _apiService.AddDecision(model);
                }

                return apiResult.IsSucceded
                        ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess, response = apiResult.Response })
                        : ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Decision Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Builds the full path of an uploaded file under the current user's temporary archive
        /// folder. It returns null when the name resolves outside that folder, for example through
        /// '..' segments.
        /// </summary>
        protected string GetSourceFileAttachment(string fileName)
        {
            var folder = Server.MapPath(CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName ?? "");
            var path = System.IO.Path.Combine(folder, fileName);
            return IsUnderFolder(folder, path) ? path : null;
        }

        /// <summary>
        /// Compares normalized absolute paths, ignoring case. A separator is added to the root so a
        /// sibling folder with a longer name does not match. Root C:\a\docs becomes C:\a\docs\,
        /// which C:\a\docs2\x.pdf does not start with. C:\a\docs\..\b.pdf normalizes to C:\a\b.pdf
        /// and is rejected as well.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            var root = System.IO.Path.GetFullPath(baseFolder);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            return System.IO.Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)AdminCommPrivileges.DecisionDelete })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Call the API to delete the decision
                var apiResult = await _apiService.DeleteDecision(id);

                // If response successful
                if (apiResult.IsSucceded)
                    return Json(new { success = true, message = ValidationMessageRes.DeleteSuccess });

                // Failure message
                return ResponseFailedMessage(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Decision Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Asks the API for the next serial for the given type and two-digit year within the user's
        /// location; a user without a location sends 0.
        /// </summary>
        [HttpPost]
        public async Task<JsonResult> GetDecisionSerial(int decisionTypeCode, byte decisionYear)
        {
            var apiResult = await _apiService.GetNextDecisionSerial(decisionTypeCode, decisionYear, CurrentUser.LocationCode.GetValueOrDefault());
            var result = apiResult.Response;
            return Json(result);
        }

        /// <summary>
        /// The type list is cached in the browser for 60 seconds.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetDecisionTypes()
        {
            var apiResult = await _apiService.GetDecisionTypeList();
            var result = apiResult.Response;
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> DecisionDetails(int id)
        {
            // This one API call loads the decision and marks it read; a null response shows an
            // empty model.
            var apiResult = await _apiService.GetDecisionDetailAndMarkAsRead(id);
            var result = apiResult.Response ?? new DecisionModel();
            if (Request.IsAjaxRequest())
                return PartialView(result);
            return View(result);
        }

        public ActionResult ShowDecisionFile(int code, string filePath)
        {
            try
            {
                // Each decision has its own folder named by its code padded to seven digits, so
                // code 42 maps to folder 0000042 under the branch's decision folder.
                var decisionFolder = System.IO.Path.Combine(Server.MapPath(CommonHelper.SelectedBranch.AdminCommDecisionFolder ?? ""), code.ToString("0000000"));
                var fullPath = System.IO.Path.Combine(decisionFolder, filePath);
                // A path that leaves the decision folder gets an empty response, the same reply as
                // any error below.
                if (!IsUnderFolder(decisionFolder, fullPath))
                    return Content(string.Empty);
                // An inline disposition lets the browser display the file rather than download it.
                // The MIME type comes from the file name's extension.
                Response.AppendHeader("content-disposition", "inline; filename=" + filePath);
                return new FileContentResult(System.IO.File.ReadAllBytes(fullPath), System.Web.MimeMapping.GetMimeMapping(filePath));
            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Show Decision File Error");
            }

            return Content(string.Empty);
        }
    }
}
