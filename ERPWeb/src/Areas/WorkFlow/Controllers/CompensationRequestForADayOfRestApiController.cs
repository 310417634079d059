/*
 * Serves the web pages and JSON endpoints for compensation requests for a day of rest, passing
 * almost every read and write to IApiWorkFlowService. The constructor stamps the service's
 * integration header with this request type, so it is in place before any action runs. Save on GET
 * builds the edit form, either by loading an existing request from a decrypted id or by creating a
 * new one pre-filled with the employee's track and cost center. The POST actions (Save, Delete,
 * Cancel, TrySaveFinalSignature) reply with a JSON object of result and message, using a resource
 * text when the service sends no message, and call StartWorkFlowHub. The report actions only put a
 * filter in ViewBag for a shared report view.
 */
using BLL.Base;
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using AutoMapper;

using static BLL.Base.EncryptionManager;
using Constants = BLL.Base.Constants;
using EmployeeModel = Models.Personal.EmployeeModel;
using LookupModel = Models.Base.LookupModel;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class CompensationRequestForADayOfRestApiController : WorkFlowBaseController
    {
        private const RequestType RequestTypeEnum = RequestType.CompensationRequestForADayOfRest;

        /// <summary>
        /// Integer form of the request type, passed to the integration header, the grid search and
        /// the employee track lookup.
        /// </summary>
        private const int RequestTypeInt = (int)RequestType.CompensationRequestForADayOfRest;

        #region Constructor

        /// <summary>
        /// Set once in the constructor; every action reads and writes request data through this
        /// service.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        public CompensationRequestForADayOfRestApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
			// Runs before any action can run, so each later service call made by this controller
			// carries the header built for this request type.
			_apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3375 })]
        public async Task<ActionResult> Index()
        {
            // Supplies the allowance type list that the Index view shows.
            ViewBag.AllowanceType = CommonHelper.GetAllowanceType();
            return View();
        }

        public async Task<ActionResult> CompensationRequestForADayOfRest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Any user or request type sent by the client is overwritten, so the grid only lists
            // this user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            // Turns Kendo's page, sort and filter settings into the paging request that the
            // service expects.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var gridModel = ((await _apiWFService.GetSearchCompensationRequestForADayOfRest(searchModel))).Response;
            // When the service returns no response, an empty paging result is used so the grid
            // gets an empty data set rather than null.
            if (gridModel == null)
            {
                gridModel = new PagingResult<CompensationRequestForADayOfRestGridModel>();
            }

            var result = ConvertPagingResultToDataSourceResult(gridModel);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> Details(long id)
        {
            var model = (await _apiWFService.GetCompensationRequestForADayOfRestDetails(id)).Response;
            // AJAX callers get the partial view for embedding in a page; normal navigation gets
            // the full view.
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        
        public async Task<ActionResult> CompensationRequestForADayOfRestSignatures(long id)
        {
            var model = (await _apiWFService.GetCompensationDayOfRequestSignatures(id)).Response;
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);

        }

        public async Task<ActionResult> CompensationRequestFinalForADayOfRestSignatures(long id)
        {
            var model = (await _apiWFService.GetCompensationRequestFinalDayRestSignature(id)).Response;

            // Both branches return the same partial view, named explicitly, so the result does not
            // depend on how it was requested.
            if (Request.IsAjaxRequest())
            {
                return PartialView(nameof(CompensationRequestFinalForADayOfRestSignatures), model);
            }

            return PartialView(nameof(CompensationRequestFinalForADayOfRestSignatures), model);
        }


        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3376, 3377 })]
        public async Task<ActionResult> Save(string strId)
        {
            // A null or empty strId means a new request; otherwise the id arrives encrypted in the
            // URL.
            int? id = null;
            if (!string.IsNullOrEmpty(strId))
            {
                // The decrypted text must parse as a 32-bit integer, or Convert.ToInt32 throws.
                id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            }

            // The client's local date and time is used for both the Gregorian and the Hijri form
            // of today on the model.
            var todayDate = GetClientDateTime(DateTime.UtcNow);
            CompensationRequestForADayOfRestApiModel model;
            if (id != null)
            {
                model = (await _apiWFService.GetCompensationRequestForADayOfRest(id.Value)).Response;
                // An existing request is prepared for editing with the current user, today's dates
                // and the UI language.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, todayDate, todayDate.ConvertDateToHijri(),CurrentLanguage);
            }
            else
            {
                // A new request starts from the current user's user code and employee code, which
                // may be null.
                model = CompensationRequestForADayOfRestApiModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, todayDate, todayDate.ConvertDateToHijri());
                //Fill in the data already
                if (CurrentUser.EmployeeCode.HasValue)
                {
                    var trackModel = (await _apiWFService.GetEmployeeTrackAndCostCenter(model.EmployeeCode, RequestTypeInt)).Response;

                    if(trackModel != null)
                    {
                        // The track name follows the UI language: Arabic uses TrackName and any
                        // other language uses TrackNameEn.
                        model.TrackName = CurrentLanguage == Languages.Arabic ? trackModel.TrackName : trackModel.TrackNameEn;
                        // A missing track id is stored as 0.
                        model.TrackCode = trackModel.TrackId ?? 0;
                        model.CostCenter = trackModel.CostCenter;
                    }

                   
                }
            }

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3380 })]
        public async Task<ActionResult> Save(CompensationRequestForADayOfRestApiModel compensationRequestForADayOfRest)
        {
            string message = string.Empty;
            // A request id present on the posted model means edit; none means add.
            if (compensationRequestForADayOfRest.CompensationRequestForADayOfRestId.HasValue)
            {
                var res = await _apiWFService.EditCompensationRequestForADayOfRest(compensationRequestForADayOfRest, compensationRequestForADayOfRest.CompensationRequestForADayOfRestId);


                // The hub is notified straight after the service call, before its result is
                // checked, so it runs whether or not the save worked.
                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
                bool isSuccess = res.IsSucceded;
                // On success the message is the service's text, or SaveSuccess when that text is
                // empty; on failure the service's message is returned unchanged.
                if (res.IsSucceded)
                {
                    if (isSuccess)
                        message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.SaveSuccess : res.Message;

                    else
                        message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.SaveFailed : res.Message;
                }
                else
                {
                    return Json(new { result = false, message = res.Message });
                }
                return Json(new { result = isSuccess, message });
            }
            else
            {
                var res = await _apiWFService.AddCompensationRequestForADayOfRest(compensationRequestForADayOfRest);

                // As with edit, the hub is notified before the add result is checked.
                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);

                bool isSuccess = res.IsSucceded;
                if (res.IsSucceded)
                {
                    if (isSuccess)
                        message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.SaveSuccess : res.Message;

                    else
                        message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.SaveFailed : res.Message;
                }
                else
                {
                    return Json(new { result = false, message = res.Message });
                }
                return Json(new { result = isSuccess, message });
            }

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3378 })]
        public async Task<ActionResult> Delete(long id)
        {
            bool result;
            string message;
            try
            {
                var res = await _apiWFService.RemoveCompensationRequestForADayOfRest(id);

                // Success and failure each fall back to a resource message when the service sends
                // an empty one.
                if (res.IsSucceded)
                {
                    result = true;
                    message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.DeleteSuccess : res.Message;
                }
                else
                {
                    result = false;
                    message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.DeleteFailed : res.Message;
                }
            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Compensation Request For A Day Of Rest Error", false);
            }

            // Unlike Save, the hub is notified only after a successful delete.
            if (result)
            {
                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
            }

            return Json(new { result, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3379 })]
        public async Task<ActionResult> Cancel(long id)
        {
            bool result;
            string message = string.Empty;

            try
            {
                var res = await _apiWFService.CancelCompensationRequestForADayOfRest(id);

                if (res.IsSucceded)
                {
                    result = true;
                    // The default success text for a cancel is the resource that mentions an email
                    // being sent.
                    message = string.IsNullOrEmpty(res.Message) ? WFCommonRes.RequestCancelSaveSuccessWithSendingEmail : res.Message;
                }
                else
                {
                    result = false;
                    message = string.IsNullOrEmpty(res.Message) ? WFCommonRes.CancelRequestFailed : res.Message;
                }

            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Compensation Request For A Day Of Rest Error", false);
            }

            if (result)
            {
                // The hub is notified only when the cancel succeeded.
                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
            }

            return Json(new { result, message });
        }

        public async Task<JsonResult> GetCompensationType(int id)
        {
            var model = (await _apiWFService.GetCompensationAllowanceType(id)).Response;

            // AllowGet is needed because this lookup is called with GET and returns JSON.
            return Json(model, JsonRequestBehavior.AllowGet);

        }

        public async Task<JsonResult> GetFactorTypes(int id)
        {
            var model = (await _apiWFService.GetFactorTypeById(id)).Response;

            return Json(model, JsonRequestBehavior.AllowGet);

        }

        public async Task<JsonResult> GetEmployeeInfo(int employeeId, int requestTypeId)
        {
            // Cost center and employee details are read through a repository built on each call
            // with this controller's connection string and language, not through the workflow
            // service.
            var empBLL = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var empCostCenter = empBLL.GetEmployeeCostCenter(employeeId);
            EmployeeModel employee = empBLL.GetById(employeeId);

            // The track comes from the workflow service for the given request type, separate from
            // the employee record.
            var modelRes = await _apiWFService.GetEmployeeTrack(employeeId, requestTypeId, false);
            var model  = modelRes.Response;

            var positionName = employee.PositionName;
            // The null-conditional reads let a missing track response produce null track fields in
            // the JSON instead of an exception.
            var trackName = model?.TrackName;
            var trackID = model?.TrackId;
            var isOverloadBudget = model?.IsOverloadBudget;
            return Json(new { trackName, trackID, positionName, isOverloadBudget, costCenter = empCostCenter }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult CompensationRequestReport(int id)/*param need as inside the report conf*/
        {
            // Builds the where clause that the shared ReportForRowByFilter view uses to select
            // this single request row; for id 15 it ends with
            // CompensationRequestForADayOfRestId=15.
            ViewBag.Filter = string.Format("where [WF_CompensationRequestForADayOfRest].CompensationRequestForADayOfRestId={0}", id.ToString());
            if (Request.IsAjaxRequest()) /*if its ajax request*/
            {

                return PartialView("ReportForRowByFilter");
            }
            return View("ReportForRowByFilter");
        }

        [HttpPost]

        public async Task<ActionResult> TrySaveFinalSignature(long id)
        {
            bool result;
            string message = string.Empty;

            try
            {
                var res =await _apiWFService.TrySaveFinalSignature(id);



                if (res.IsSucceded)
                {
                    result = true;
                    // When the service sends no text, a successful final signature reports the
                    // SaveSignature resource message.
                    message = string.IsNullOrEmpty(res.Message) ? WFCommonRes.SaveSignature : res.Message;
                }
                else
                {
                    result = false;
                    message = string.IsNullOrEmpty(res.Message) ? ValidationMessageRes.SaveFailed : res.Message;
                }

            }
            catch (Exception ex)
            {
                result = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Try Save Final Signature Compensation Request For A Day Of Rest Error", false);
            }

            if (result)
            {
                // The hub is notified only when the final signature was saved.
                StartWorkFlowHub(RequestType.CompensationRequestForADayOfRest);
            }

            return Json(new { result, message });
        }

        public ActionResult CompensationRequestForADayOfRestReport(string filter)/*param need as inside the report conf*/
        {
            // The filter text is handed to the report view as received, without being checked
            // here.
            ViewBag.Filter = filter;
            if (Request.IsAjaxRequest()) /*if its ajax request*/
            {

                return PartialView("CompensationRequestForADayOfRestReport");
            }
            return View("CompensationRequestForADayOfRestReport");

        }
    }
}
