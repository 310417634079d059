/*
 * Connects the request-type admin screens to a workflow service. Most actions hand their input to
 * _apiWorkFlowService and turn its response into a view or JSON: the Response payload, or a
 * success flag with a message taken from IsSucceded, Message and StatusCode. The POST Save action
 * first loads the two terms-and-conditions files from the current user's temp archive folder. It
 * copies their bytes into the model before adding or editing. The write actions catch exceptions,
 * log them and return a general error JSON instead of throwing.
 */
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using ERPWeb.Controllers;
using System.Collections.Generic;
using ERPWeb.Helper;
using System;
using BLL.Base;
using System.Threading.Tasks;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RequestTypeApiController : BaseController
    {
        /// <summary>
        /// Set once by constructor injection; every data read and write in this controller goes
        /// through it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public RequestTypeApiController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3001 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Turns the Kendo grid request into the search's PagingRequest so the service does the
        /// paging and sorting. A null Response becomes an empty PagingResult, so the grid gets an
        /// empty set rather than a null payload.
        /// </summary>
        public async Task<ActionResult> RequestType_Read([DataSourceRequest] DataSourceRequest request, RequestSearch search)
        {

            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var result = (await _apiWorkFlowService.RequestType_Read(search)).Response;

            if (result == null)
                result = new PagingResult<Models.WorkFlow.ApiDto.ApiRequestTypeModel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }


    /// <summary>
    /// Serves both create (id is null) and edit (id has a value), and is marked with privileges
    /// 3002 and 3003.
    /// </summary>
    [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3002, 3003 })]
        public async Task<ActionResult> Save(int? id)
        {
            ApiRequestTypeModel model;
            if (id != null)
            {
                model = (await _apiWorkFlowService.GetByIdWithGroups(id.Value)).Response;
                // On edit exactly one source flag is set: a DisplayUserName of 1 or more sets
                // FromUsers, and 0 or a negative value sets FromEmployees.
                if (model.DisplayUserName > 0)
                    model.FromUsers = true;
                else
                    model.FromEmployees = true;
            }
            else
            {
                model = new ApiRequestTypeModel();
                // A new model gets no source flag, but IsEditable is set to true.
                model.IsEditable = true;
            }
            // AJAX calls get the partial view without layout, and direct navigation gets the full
            // view, both with the same model.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// When the model state is invalid, it returns the binding errors and never reaches the
        /// service.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3005 })]
        public async Task<ActionResult> Save(ApiRequestTypeModel requestType)
        {
            if (!ModelState.IsValid)
                return Json(new { success = false, errors = GetModelError() });
            try
            {
                string archievePickedFilesTempFolder;

                // The Ar file name is resolved inside the current user's temp archive folder. Its
                // bytes are loaded only if the resolved path stays inside that folder and the file
                // exists. Otherwise TermsAndConditionsFileAr keeps its bound value.
                if (requestType.TermsAndConditionsFileNameAr !=null)
                {
                    archievePickedFilesTempFolder = CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName;
                    var mappedArFolder = Server.MapPath(archievePickedFilesTempFolder);
                    // Path.GetFullPath collapses ".." segments, so a name such as "..\x.pdf"
                    // resolves outside the folder and fails IsInsideFolder. A rooted name replaces
                    // the folder in Path.Combine and is rejected the same way.
                    var fullarchievePickedFilesTempFolder = Path.GetFullPath(Path.Combine(mappedArFolder, requestType.TermsAndConditionsFileNameAr));
                    if (IsInsideFolder(mappedArFolder, fullarchievePickedFilesTempFolder) && System.IO.File.Exists(fullarchievePickedFilesTempFolder))
                    {
                        byte[] fileArByte = System.IO.File.ReadAllBytes(fullarchievePickedFilesTempFolder);
                        requestType.TermsAndConditionsFileAr = fileArByte;

                    }
                }
                // Same steps as the Ar file, filling TermsAndConditionsFileEn.
                if(requestType.TermsAndConditionsFileNameEn !=null)
                {
                    archievePickedFilesTempFolder = CommonHelper.SelectedBranch.TempArchiveFolder + CurrentUserFolderName;
                    var mappedEnFolder = Server.MapPath(archievePickedFilesTempFolder);
                    var fullarchievePickedFilesTempFolder = Path.GetFullPath(Path.Combine(mappedEnFolder, requestType.TermsAndConditionsFileNameEn));
                    if (IsInsideFolder(mappedEnFolder, fullarchievePickedFilesTempFolder) && System.IO.File.Exists(fullarchievePickedFilesTempFolder))
                    {
                        byte[] fileEnByte = System.IO.File.ReadAllBytes(fullarchievePickedFilesTempFolder);
                        requestType.TermsAndConditionsFileEn = fileEnByte;
                    }
                }

                DALTATO.Integration.Dto.WebApiResponse<ApiRequestTypeModel> result;
                // A non-null RequestTypeId chooses edit. On this branch the second argument,
                // RequestTypeId.HasValue, is always true.
                if (requestType.RequestTypeId!=null)
                    result = await _apiWorkFlowService.EditRequestType(requestType,requestType.RequestTypeId.HasValue);
                else
                    result = await _apiWorkFlowService.AddRequestType(requestType);

                // The "priorityExist" failure is turned into a localized CommonRes text and sent
                // under the key "error". Every other failure goes through ResponseFailedMessage
                // with the service's status code.
                if (!result.IsSucceded && result.Message == ("priorityExist"))
                {
                    return Json(new { success = false, error = this.ResourceMessage<Models.Base.Resources.CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                               ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // After logging, control falls through to the general-error JSON below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Request Type Error", false);
            }
            return Json(new { success = false, errors = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        private static bool IsInsideFolder(string folder, string fullPath)
        {
            var baseFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3004 })]
        public async Task<ActionResult> Delete(int id)
        {

            try
            {
                var result = await _apiWorkFlowService.RemoveRequestType(id);
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess }) :
                                ResponseFailedMessage<Models.BasicData.Resources.OrganizationCategoryRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Request Type Error", false);
            }
            return Json(new { success = false, errors = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds, so changes made through Save or
        /// Delete can take that long to show up here. Response is serialized as it is, even when
        /// null.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypes()
        {
            var result = await _apiWorkFlowService.GetRequestTypeList();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypesWithoutAcademic(bool requestHaveEmployee)
        {
            var result = await _apiWorkFlowService.GetRequestTypesWithoutAcademic(requestHaveEmployee);

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypesAcademic()
        {
            var result = await _apiWorkFlowService.GetRequestTypesAcademic();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3162 })]
        [HttpGet]
        public ActionResult RequestsSettings()
        {
            return View();
        }
        /// <summary>
        /// Unlike RequestType_Read, this loads the full settings list and applies the quick search,
        /// then the grid's paging, sorting and filtering, in memory with ToDataSourceResult.
        /// </summary>
        public async Task<JsonResult> RequestsSettings_Read([DataSourceRequest] DataSourceRequest request, RequestSearch search)
        {

            var data = (await _apiWorkFlowService.GetRequestsSettings()).Response?.ToList();

            if (data == null)
                data = new List<ApiRequestTypeModel>();

            if(!String.IsNullOrEmpty(search.SrchQuickSearch))
            {
                // string.Contains is ordinal and case-sensitive, so "Leave" does not match
                // "leave".
                data = data.Where(p => ((p.RequestTypeName)).Contains(search.SrchQuickSearch)).ToList();
            }

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter binds the requestsSettings parameter as a List&lt;ApiRequestTypeModel&gt;,
        /// and the whole list is saved in a single service call.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3163 })]
        [JsonFilter(Param = "requestsSettings", JsonDataType = typeof(List<ApiRequestTypeModel>))]
        public async Task<ActionResult> SaveRequestsSettings(List<ApiRequestTypeModel> requestsSettings)
        {

            try
            {
                var result = await _apiWorkFlowService.SaveRequestsSettings(requestsSettings);
                if (!result.IsSucceded && result.Message == ("priorityExist"))
                {
                    return Json(new { success = false, error = this.ResourceMessage<Models.Base.Resources.CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                               ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Requests Settings Error", false);
            }
            return Json(new { success = false, errors = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [HttpGet]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3451 })]
        public async Task<ActionResult> SendNotificationEmailSetup(int requestTypeId)
        {

            // The Response is passed to the view as it is, so a missing setup reaches the view as
            // a null model.
            var model = (await _apiWorkFlowService.SendNotificationEmailSetup(requestTypeId)).Response;

            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3452 })]
        public async Task<ActionResult> SendNotificationEmailSetup(SendEmailSetupModel sendEmailSetupModel)
        {
            // Invalid binding returns the errors without calling the service. Failure handling
            // then follows the same pattern as Save.
            if (!ModelState.IsValid)
                return Json(new { success = false, errors = GetModelError() });

            try
            {
                var result = await _apiWorkFlowService.SaveSendNotificationEmailSetup(sendEmailSetupModel);
                if (!result.IsSucceded && result.Message == ("priorityExist"))
                {
                    return Json(new { success = false, error = this.ResourceMessage<Models.Base.Resources.CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess }) :
                               ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Send Email Setup  Error", false);
            }
            return Json(new { success = false, errors = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// The cache entry is per id, because id is part of the URL.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypeData(int id)
        {
            var result = await _apiWorkFlowService.GetRequestType(id);


            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSubContractGroups()
        {


            var result = await _apiWorkFlowService.GetSubContractGroups();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetSubContractGroupsAll()
        {


            var result = await _apiWorkFlowService.GetSubContractGroupsAll();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3002, 3003 })]
        public async Task<ActionResult> TestSendEmailTo(ApiRequestTypeModel model)
        {

            try
            {
                var result = await _apiWorkFlowService.TestSendEmailTo(model);
                if (!result.IsSucceded && result.Message == ("priorityExist"))
                {
                    return Json(new { success = false, error = this.ResourceMessage<Models.Base.Resources.CommonRes>(result.Message) }, JsonRequestBehavior.AllowGet);
                }

                // Success reports MsgSendEmailSuccess, not the save message used by the other
                // write actions.
                return result.IsSucceded ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.MsgSendEmailSuccess }) :
                               ResponseFailedMessage<Models.Base.Resources.CommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Send Email Setup  Error", false);
            }
            return Json(new { success = false, errors = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypeRelateDisclaimerRequests()
        {
            var result = await _apiWorkFlowService.GetRequestTypeRelateDisclaimerRequests();

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<JsonResult> GetRequestTypesByMasterRequest()
        {
            // Always asks the service with the argument true. The client cache matches the other
            // lookup actions.
            var result = await _apiWorkFlowService.GetRequestTypesByMasterRequest(true);

            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }



    }
}
