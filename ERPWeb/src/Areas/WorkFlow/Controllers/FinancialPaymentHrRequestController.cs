/*
 * Serves the web screens for financial payment HR requests by passing each action to the injected
 * workflow API service and shaping its replies for views or JSON. The constructor stamps this
 * request type's number into the service's integration header, so it is in place before any action
 * calls the service. Index and the grid read list requests. The GET Save builds a new or stored
 * request for the edit form. The POST Save, Delete and Cancel change a request and then start the
 * workflow hub. Details, signatures and the two report actions only fill views.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FinancialPaymentHrRequestController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// The request type is held both as the enum and as its integer; the integer is what the
        /// header, the search filter and the API lookups take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.FinancialPaymentHRRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        public FinancialPaymentHrRequestController(IApiWorkFlowService apiWfService)
        {
            _apiWFService = apiWfService;
            // This runs once per controller instance, before any action, so every API call below
            // goes out with the header built from this request type's number.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3617 })]
        public async Task<ActionResult> Index()
        {
            var response = await _apiWFService.GetRequestType(RequestTypeInt);
            // A null reply renders the view with the base class's failure value; otherwise the
            // request type's print setting reaches the view through ViewBag.
            if (response is null)
                return View(ApiResponseFailure);
            var requestModel = response.Response;
            ViewBag.RequestTypeRepoPrint = requestModel.RequsetPrint;
            return View();
        }
        public async Task<ActionResult> FinancialPaymentHrRequest_Read([DataSourceRequest] DataSourceRequest request, Models.WorkFlow.RequestSearch searchModel)
        {
            // The search is forced to the current user and this request type, whatever the client
            // posted in those fields. The grid's paging and sorting request is then converted to
            // the API's paging shape.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var hasPrivilege = CurrentUser.UserPrivileges.Any(p => p == 3974);
            var response = await _apiWFService.GetSearchFinancialPaymentHRRequest(searchModel);
            var result = response.Response;
            // When the API returns no result, an empty paging result is used, so the grid receives
            // an empty set rather than null.
            if (result is null)
                result = new DALTATOArchitectureBase.Paging.PagingResult<Models.WorkFlow.FinancialPaymentHrRequestOutPutGridmodel>();
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3618, 3619 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client-local time is used for both the Gregorian and the Hijri dates stamped on
            // the model.
            var today = GetClientDateTime(DateTime.UtcNow);
            Models.WorkFlow.ApiDto.ApiMasterRequestsModel model;

            if (id.HasValue)
            {
                // With an id, the stored request is loaded and marked as being edited by the
                // current user.
                model = (await _apiWFService.GetFinancialPaymentHRRequest(id)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, today, DateUtilities.ConvertDateToHijri(today, (int)DateAdjustment.None), CurrentLanguage);
                model.FinancialPaymentHrRequestNavigations.MasterRequestCode = id.Value;
                // The navigation's cost center is taken from the first detail row, so if rows
                // differ only the first one's code is shown.
                model.FinancialPaymentHrRequestNavigations.CostCenterCode = model.FinancialPaymentHrRequestNavigations.FinancialPaymentHrRequestDetails.FirstOrDefault().CostCenterCode;
            }
            else
            {
                // Without an id, a fresh master request is created for the current user and
                // employee, with an empty payment navigation and this request type.
                model = Models.WorkFlow.ApiDto.ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, today, DateUtilities.ConvertDateToHijri(today, (int)DateAdjustment.None));
                model.FinancialPaymentHrRequestNavigations = new Models.WorkFlow.FinancialPaymentHrRequestModel();
                model.RequestTypeCode = RequestTypeInt;
            }
            // HR-related payment types are loaded for both the new and the edit form.
            var FinancialPaymentTypeApiResult = await _apiWFService.GetFinancialPaymentTypeRelatedForHr();
            var FinancialPaymentTypes = FinancialPaymentTypeApiResult.Response;
            ViewBag.FinancialPaymentTypes = FinancialPaymentTypes;
            return PartialView(model);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3620 })]
        public async Task<ActionResult> Save(Models.WorkFlow.ApiDto.ApiMasterRequestsModel model)
        {
            if (model.MasterRequestCode != null)
            {
                var storedResponse = await _apiWFService.GetFinancialPaymentHRRequest(model.MasterRequestCode);
                var stored = storedResponse?.Response;
                // An edit is refused before anything is saved in four cases: the stored request is
                // missing, it already has an approval, its MainType is not zero, or another user
                // created it. The reply uses the same (status, message) shape as a normal save.
                if (stored is null || stored.HaveAnyApproval || stored.MainType != 0 || stored.CreatedBy != CurrentUser.UserCode)
                    return Json((false, Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction));
            }
            string message = string.Empty;
            bool status = false;
            // The request type is overwritten with the server-side constant, whatever the posted
            // model says.
            model.RequestTypeCode = RequestTypeInt;
            if (model.MasterRequestCode != null)
            {
                // For an edit, every detail row is tied to the master code and its cost center
                // navigation object is cleared, so only the rows' own fields are sent with the
                // edit.
                model.FinancialPaymentHrRequestNavigations.FinancialPaymentHrRequestDetails.ForEach(p => p.MasterRequestCode = model.MasterRequestCode.Value);
                model.FinancialPaymentHrRequestNavigations.FinancialPaymentHrRequestDetails.ForEach(p => p.CostCenterCodeNavigation = null);
            }
            if (model.MasterRequestCode.HasValue)
            {
                // ProvideWorkflowAtAnyTime is set from the same privilege check on both the edit
                // and the add branch.
                model.ProvideWorkflowAtAnyTime = CheckAuthorization(1132);
                var result = await _apiWFService.EditFinancialPaymentHRRequest(model, model.MasterRequestCode);
                status = result.IsSucceded;
                // An empty API message falls back to the generic success or failure text;
                // otherwise the API's own message is shown.
                if (status)
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveSuccess : result.Message;
                if (!status)
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveFailed : result.Message;
            }
            else
            {
                model.ProvideWorkflowAtAnyTime = CheckAuthorization(1132);
                var result = await _apiWFService.AddFinancialPaymentHRRequest(model);
                status = result.IsSucceded;
                if (status)
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveSuccess : result.Message;
                if (!status)
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.SaveFailed : result.Message;
            }
            // The hub is started after every save that passed the edit check, whether it succeeded
            // or not. Delete and Cancel start it only on success.
            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json((status, message));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3621 })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status = false;
            string message = string.Empty;
            try
            {
                // Any exception from this call is logged and reported to the client with the
                // general error text instead of propagating.
                var result = await _apiWFService.RemoveFinancialPaymentHRRequest(id);
                if (result.IsSucceded)
                {
                    status = true;
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.DeleteSuccess : result.Message;
                }
                else
                {
                    status = false;
                    message = string.IsNullOrEmpty(result.Message) ? ValidationMessageRes.DeleteFailed : result.Message;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Financial Payment HR Request Error", false);
            }
            if (status) StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json((status, message));
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3622 })]
        public async Task<ActionResult> Cancel(int id)
        {
            bool status = false;
            string message = string.Empty;
            DateTime today = GetClientDateTime(DateTime.UtcNow);
            try
            {
                // Cancellation sends a new model built only from the id, the current user and the
                // client date in both calendars.
                var request = new Models.WorkFlow.ApiDto.ApiMasterRequestsModel();
                request.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, today, DateUtilities.ConvertDateToHijri(today, (int)DateAdjustment.None));
                var response = await _apiWFService.CancelRequest(request);
                // If the API reports failure without throwing, the status stays false and the
                // message stays empty.
                if (response.IsSucceded)
                {
                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Financial Payment Hr Request Error", false);
            }
            if (status) StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json((status, message));
        }
        public async Task<ActionResult> FinancialPaymentHrRequestSignatures(int id)
        {
            // The signatures partial receives whatever the API response holds, without a null
            // check on the response.
            var apiResult = await _apiWFService.GetMasterRequestsSignatures(id);
            var MasterRequestsSignatures = apiResult.Response;
            return PartialView(MasterRequestsSignatures);
        }
        public async Task<ActionResult> Details(int id)
        {
            var model = new Models.WorkFlow.ApiDto.ApiMasterRequestsModel();
            try
            {
                var response = await _apiWFService.GetFinancialPaymentHRRequestDetails(id);
                var result = response.Response;
                // The view gets the request details, the payment types and the previous signature
                // files; an empty file list is replaced with a new empty list.
                model = result.RequestDetails;
                ViewBag.FinancialPaymentTypes = result.FinancialPaymentTypes;
                ViewBag.MasterRequestsSignatureFiles = result.PreviousMasterRequestsSignatureFiles.Any() ? result.PreviousMasterRequestsSignatureFiles : new List<Models.WorkFlow.MasterRequestsSignatureFileModel>();
            }
            catch (Exception) { }
            return PartialView(model);
        }
        public ActionResult FinancialPaymentHrReport(Models.WorkFlow.RequestSearch searchModel)
        {
            // RequestNotForEmployee is set to true before GetFilterWfReport builds the filter, so
            // every report search made through this action carries it.
            searchModel.RequestNotForEmployee = true;
            var filter = GetFilterWfReport(searchModel);
            ViewBag.Filter = filter;

            // Ajax calls get the HrReport partial, and full page loads get the complete view, with
            // the same model.
            if (Request.IsAjaxRequest())
                return PartialView("HrReport", searchModel);
            return View("HrReport", searchModel);
        }
        public ActionResult FinancialPaymentHrByRequestReport(int masterRequestCode)
        {
            // The filter limits report rows to one master request. For example, code 42 gives
            // "where WF_MasterRequests.MasterRequestCode =42". Because the parameter is an int,
            // only digits and possibly a minus sign are appended.
            ViewBag.Filter = "where WF_MasterRequests.MasterRequestCode =" + masterRequestCode.ToString();

            if (Request.IsAjaxRequest())
                return PartialView("HrReportByRequest");
            return View("HrReportByRequest");
        }
    }
}
