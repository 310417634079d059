/*
 * Serves the screens for workflow target requests. It lists the current user's requests, builds a
 * grid of an employee's measure targets merged with any achievements already saved, and serves the
 * add/edit modal and its save. It also deletes requests, shows details and signatures, and
 * supplies measure category lists. Every call goes through the injected workflow and PMS API
 * services, and results come back as Kendo grid results or JSON pairs of success flag and message.
 * A successful add or delete then calls StartWorkFlowHub for the target request type.
 */
using BLL.Base;
using ERPWeb.Areas.PMS.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.PMS;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using EmployeeTargetModel = Models.WorkFlow.EmployeeTargetModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TargetRequestController : WorkFlowBaseController
    {
        #region Vars

        private const RequestType RequestTypeEnum = RequestType.TargetRequest;
        /// <summary>
        /// Numeric request type code stamped onto searches, saves and employee track lookups, so
        /// that all of them refer to the same workflow request type.
        /// </summary>
        private const int RequestTypeInt = 57;

        /// <summary>
        /// Both services are assigned once in the constructor and are the controller's only sources
        /// of data.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly IApiPMSService _apiPMSService;

        #endregion


        #region Constructor
        public TargetRequestController(IApiWorkFlowService apiWorkFlowService, IApiPMSService apiPMSService
            )
        {
            _apiWorkFlowService = apiWorkFlowService;
            _apiPMSService = apiPMSService;
        }
        #endregion Constructor

        #region Actions

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15311 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }

        public async Task<ActionResult> TargetRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user id and request type are overwritten on the server, so the grid cannot be
            // pointed at another user's requests or another type; a missing MainType becomes 0.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;

            // Kendo paging, sorting and filtering are translated to the API's paging request, and
            // the paged API result is converted back for the grid.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var data = (await _apiWorkFlowService.GetSearchTargetRequest(searchModel)).Response;
            // Return Result
            return Json(ConvertPagingResultToDataSourceResult(data));

        }
        #endregion Actions
        #region Json

        public async Task<ActionResult> EmployeeTarget_Read([DataSourceRequest] DataSourceRequest request, int? employeeCode, int? measureCategoryCode, int? masterRequestCode)
        {

            // Without both an employee and a measure category, an empty grid result is returned
            // and no PMS call is made.
            if (!employeeCode.HasValue || measureCategoryCode == null)
            {
                return Json(new List<EmployeeTargetModel>().ToDataSourceResult(request));
            }
            // Dates render year-first for Arabic and day-first for other languages; the same
            // format is used for target, bound and achievement dates.
            var _dateTimeFormat = CurrentLanguage == Languages.Arabic ? "yyyy/MM/dd" : "dd/MM/yyyy";
            var employeeTarget = new List<EmployeeTargetModel>();
            string ids = string.Empty;
            List<TargetRequestModel> targetRequest = null;
            // When editing a saved request, its lines' assignation codes are joined for the PMS
            // lookup, e.g. codes 4, 9 and 12 become "4,9,12"; with no master request the string
            // stays empty and targetRequest stays null.
            if (masterRequestCode != null)
            {
                var dataMAster = (await _apiWorkFlowService.GetTargetRequest(masterRequestCode)).Response;
                targetRequest = dataMAster.TargetRequestNavigations;
                List<int> _idList = targetRequest.Select(x => x.MeasureSettingAssignationCode).ToList();
                ids = string.Join<int>(",", _idList);
            }

            // The PMS rows are the base of the grid; saved request lines only add achievement data
            // to rows with a matching assignation code.
            var data = (await _apiPMSService.GetEmployeeTarget(employeeCode.Value, measureCategoryCode.Value, ids)).Response.ToList();
            // Each PMS row picks Arabic or English text and formats its target, lower and upper
            // values as dates when the value type is Date, otherwise as numbers. Achievement
            // fields come from the saved line with the same assignation code. With no saved
            // request they are null or empty and both flags are false. Rows are sorted by
            // Sequence.
            employeeTarget = data.Select(x => new EmployeeTargetModel
            {

                MeasureSettingName = CurrentLanguage == Languages.Arabic ? x.MeasureSettingNameAr : x.MeasureSettingNameEn,
                Description = CurrentLanguage == Languages.Arabic ? x.DescriptionAr : x.DescriptionEn,
                MeasureTypeName = CurrentLanguage == Languages.Arabic ? x.MeasureTypeNameAr : x.MeasureTypeNameEn,
                Sequence = x.Sequence,
                ContributionRate = x.ContributionRate,
                TargetValueTypeCode = x.TargetValueTypeCode,
                HowToMeasureCode = x.HowToMeasureCode,
                TargetValue = x.TargetValueTypeCode != (int)EngineConfigTargetValueType.Date ? x.NumericTargetValue.ToString() : (x.DateTargetValue.GetValueOrDefault()).ToString(_dateTimeFormat),
                LowerValue = x.TargetValueTypeCode != (int)EngineConfigTargetValueType.Date ? x.NumericLowerValue.ToString() : (x.DateLowerValue.GetValueOrDefault()).ToString(_dateTimeFormat),
                UpperValue = x.TargetValueTypeCode != (int)EngineConfigTargetValueType.Date ? x.NumericUpperValue.ToString() : (x.DateUpperValue.GetValueOrDefault()).ToString(_dateTimeFormat),
                MeasureSettingAssignationCode = x.MeasureSettingAssignationCode,
                MeasureSettingCode = x.MeasureSettingCode,
                AchievementDate = targetRequest?.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementDate,
                AchievementDateStr = targetRequest == null ? string.Empty : (targetRequest?.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementDate).GetValueOrDefault().ToString(_dateTimeFormat),
                AchievementNumeric = targetRequest?.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.AchievementNumeric,
                Comment = targetRequest != null ? targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.Comment : string.Empty,
                IsApproved = targetRequest?.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.IsApproved ?? false,
                ApprovedComment = targetRequest != null ? targetRequest.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.ApprovedComment : string.Empty,
                IsWaived = targetRequest?.FirstOrDefault(w => w.MeasureSettingAssignationCode == x.MeasureSettingAssignationCode)?.IsWaived ?? false
            }).OrderBy(x => x.Sequence).ToList();

            // ToDataSourceResult applies the grid's paging and sorting in memory to the built
            // list.
            return Json(employeeTarget.ToDataSourceResult(request));
        }
        #endregion Json

        #region CRUD
        // GET: WorkFlow/TargetRequest/Save
        /// <summary>
        /// Get Save [ Add / Edit ] View
        /// </summary>
        /// <param name="id">Object ID</param>
        /// <returns>Entry Modal View</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15312, 15313 })]
        public async Task<ActionResult> Save(int? id)
        {
            // Timestamps use the client's local time, and the Hijri equivalent is passed alongside
            // the Gregorian value.
            var currentDateTime = GetClientDateTime(DateTime.UtcNow);

            // Defaults for add mode; edit mode replaces them below.
            ViewBag.MeasureCategoryCode = "";
            ViewBag.IsRequestUpdate = false;

            ApiMasterRequestsModel model;
            if (id != null)
            {
                // Edit Mode

                var data = await _apiWorkFlowService.GetTargetRequest(id);
                model = data.Response;
                // SetFactoryBeforeEdit receives the current user, times and language before the
                // model reaches the modal.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, currentDateTime, DateUtilities.ConvertDateToHijri(currentDateTime), CurrentLanguage);

                // The category is read from the first saved line only; the view receives it
                // through ViewBag.
                ViewBag.MeasureCategoryCode = model.TargetRequestNavigations.FirstOrDefault().MeasureCategoryCode;
                // True when any line was marked not approved and given an approval comment.
                var approved = model.TargetRequestNavigations.Any(x => x.IsApproved == false && x.ApprovedComment != null);
                ViewBag.IsRequestUpdate = approved;
            }
            else
            {
                // Add Mode
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, currentDateTime, DateUtilities.ConvertDateToHijri(currentDateTime));

                // A user with no employee code gets the blank model without a track lookup.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                // The track is looked up for the employee and this request type; if none is
                // returned, the factory's track values stay.
                var trackInfo = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt);
                if (trackInfo.Response != null)
                {
                    model.TrackName = trackInfo.Response.TrackName;
                    model.TrackCode = trackInfo.Response.TrackId.GetValueOrDefault();
                }
            }

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15315 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {

            // An edit is refused unless the stored request exists, has no approvals, has main type
            // Request and was created by the current user.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWorkFlowService.GetTargetRequest(model.MasterRequestCode)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != RequestMainType.Request ||
                        storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new G<bool, string>(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }

            var message = string.Empty;
            // Whether this is an add is recorded before the API call, from the posted
            // MasterRequestCode.
            var isAdd = model.MasterRequestCode == null;

            // The request type is forced on the server regardless of what was posted.
            model.RequestTypeCode = RequestTypeInt;
            var response = model.MasterRequestCode != null ? await _apiWorkFlowService.EditTargetRequest(model, model.MasterRequestCode)
                                                             : await _apiWorkFlowService.AddTargetRequest(model);

            if (response.IsSucceded)
            {
                message = ValidationMessageRes.SaveSuccessWithSendingEmail;
            }
            else
            {
                // On failure the API's own message is returned and the hub is not started.
                return Json(new G<bool, string>(false, response.Message));
            }

            // Only new requests start the workflow hub; successful edits just return the success
            // message.
            if (isAdd)
                StartWorkFlowHub(RequestType.TargetRequest);

            return Json(new G<bool, string>(response.IsSucceded, message));
        }
        #endregion CRUD

        #region Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15314 })]
        public async Task<ActionResult> Delete(int id)
        {

            // Any exception from the API call is logged and reported as a general error, and in
            // that case the hub is not started.
            bool isSucceded;
            string message;
            try
            {
                var response = await _apiWorkFlowService.RemoveTargetRequest(id);

                if (response.IsSucceded)
                {
                    isSucceded = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceded = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                isSucceded = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Target Request Error");
            }

            if (isSucceded)
            {
                // The hub is started only after a confirmed successful delete.
                StartWorkFlowHub(RequestType.TargetRequest);
            }

            return Json(new G<bool, string>(isSucceded, message));
        }

        #endregion Delete

        #region Details

        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var data = (await _apiWorkFlowService.GetMasterRequestsSignatures((int)id)).Response;
            // The signature list is rendered with the shared signature status partial.
            return PartialView("_RequestSignaturesStatus", data);
        }

        public async Task<ActionResult> Details(int id)
        {

            var data = (await _apiWorkFlowService.GetTargetRequestDetails(id)).Response;
            // For a request whose MainType is above zero, the target lines come from its parent
            // request, and the parent reference is then cleared, so the view gets one flat list of
            // lines.
            if (data != null && data.MainType > 0)
            {
                data.TargetRequestNavigations = data.ParentRequestNavigation.TargetRequestNavigations;
                data.ParentRequestNavigation = null;
            }
            return PartialView(data);
        }

        #endregion Details

        #region Ajax

        /// <summary>
        /// The response is cached on the client for 60 seconds for each combination of query
        /// values; because the JSON uses DenyGet, MVC only returns it for non-GET requests.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetMeasureCategoryByEmployee(DateTime requestDate, int employeeCode, bool isAddMode)
        {
            var measureCategory = await _apiPMSService.GetMeasureCategoryByEmployee(requestDate, employeeCode);
            var result = measureCategory.Response;

            // In add mode, categories the workflow already holds for the employee are removed,
            // e.g. PMS categories 1, 2 and 3 with workflow codes [2] leave 1 and 3.
            if (measureCategory.IsSucceded && result != null && isAddMode)
            {
                var measureCategoryCodesRes = await _apiWorkFlowService.GetMeasureCategoryCodesByEmployee(employeeCode);
                var measureCategoryCodes = measureCategoryCodesRes.Response.ToList();
                result = result.Where(x => !measureCategoryCodes.Contains(x.MeasureCategoryCode.Value)).ToList();

            }

            // A null result becomes an empty list, so the client always receives an array.
            if (result == null)
            {
                result = new List<MeasureCategoryModel>();
            }

            return Json(result, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Cached on the client for 60 seconds, like the category lookup by employee.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]

        public async Task<ActionResult> GetMeasureCategories()
        {
            var measureCategory = await _apiPMSService.GetMeasureCategorys();
            // On failure the PMS message and status code are passed to ResponseFailedMessage with
            // the workflow resources.
            return measureCategory.IsSucceded ? Json(measureCategory.Response, JsonRequestBehavior.DenyGet) : ResponseFailedMessage<WFCommonRes>(measureCategory.Message, measureCategory.StatusCode);
        }

        #endregion Ajax
    }
}
