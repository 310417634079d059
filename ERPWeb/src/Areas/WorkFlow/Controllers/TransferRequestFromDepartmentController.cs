/*
 * Serves the workflow screens for transfer requests from a department. It offers an index page, a
 * grid search, a create/edit form with position conditions, and post actions that save, delete or
 * cancel a request. Details, signatures, request conditions and transfer reasons come back as
 * partial views or JSON. Each workflow call goes through the injected service, which the
 * constructor gives header data for this request type. The GET Save pre-fills a new request with
 * the employee's data and track and lists the employees the user may choose. Save and delete check
 * privileges in code as well as by attribute, and successful ones notify the workflow hub.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class TransferRequestFromDepartmentController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWFService;


        private const RequestType RequestTypeEnum = RequestType.TransferRequestFromDepartment;
        private const int RequestTypeInt = (int)RequestType.TransferRequestFromDepartment;
        public TransferRequestFromDepartmentController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set in the constructor so every later service call in this controller runs with this
            // request type's header data.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3439 })]
        public async Task<ActionResult> Index()
        {
            // The print setup for this request type goes to the view bag; a null response shows
            // the API failure view instead of the page.
            var response = await _apiWFService.GetRequestTypePrint(RequestTypeInt);
            if (response == null)
            {
                return View(ApiResponseFailure);
            }
            var vm = response.Response;
            ViewBag.RequestTypeRepoPrint = vm;

            // HR statuses are read directly through the lookup repository, using the controller's
            // connection string and the current language.
            LookupRepository lRep = new LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.HRStatuses = lRep.GetHRStatuses();

            return View();
        }

        public async Task<ActionResult> TransferRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are set on the server, overwriting posted values, so the
            // search is scoped to the current user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWFService.GetSearchTransferRequestFromDepartment(searchModel);
            // A null response becomes an empty page so the grid conversion always has a value.
            var vm = response.Response ?? new PagingResult<TransferRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(vm), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3441, 3440 })]
        public async Task<ActionResult> Save(int? id)
        {
            var dateTimeSaudi = GetClientDateTime(DateTime.UtcNow);
            var currentHijriData = DateUtilities.ConvertDateToHijri(dateTimeSaudi, 0);
            ApiMasterRequestsModel model;
            if (id.HasValue)
            {
                var response = await _apiWFService.GetTransferRequestFromDepartment(id.GetValueOrDefault());
                model = response.Response;
                // No read-only flag is set for edits here; the POST Save still rejects edits of
                // requests that have an approval, a nonzero main type or another creator.
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, dateTimeSaudi, currentHijriData, CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode,
                    CurrentUser.EmployeeCode, dateTimeSaudi, currentHijriData);


                #region get track data

                // A user without an employee code gets the bare factory model. This return also
                // skips the employees-by-privilege list below, so that view bag entry is not set.
                if (CurrentUser.EmployeeCode == null)
                {
                    return PartialView(model);
                }

                // One call returns both the transfer details for the employee and the employee's
                // track for this request type.
                var responseData = await _apiWFService.GetRequestDataEmpInfoAndTrack(CurrentUser.EmployeeCode.GetValueOrDefault(), RequestTypeInt);
                var vm = responseData.Response;
                model.TransferRequestNavigations =
                    vm.TransferRequestNavigations;
                // Arabic users get the Arabic track name, and all others get the English one.
                model.TrackName = CurrentLanguage == Languages.Arabic ? vm.TrackCodeNavigation.TrackName : vm.TrackCodeNavigation.TrackNameEn;
                model.TrackCode = vm.TrackCodeNavigation.TrackId.GetValueOrDefault();
                model.RequestTypeCode = RequestTypeInt;

                #endregion
            }
            #region EmployeeByUserPrivileges

            // Both new and edited requests get the list of employees the user may pick by
            // privilege; a null response becomes an empty list.
            var employeesResponse = await _apiWFService.GetEmployeesByUserPrivilege();
            ViewBag.EmployeesByUserPrivileges =
                employeesResponse.Response ?? new List<EmployeeLookupModel>();

            #endregion
            return PartialView(model);
        }




        public async Task<ActionResult> GridPositionCondition_Read([DataSourceRequest] DataSourceRequest request, string positionCode, int? masterRequestCode)
        {
            // An empty position code returns a JSON null without calling the service.
            if (string.IsNullOrEmpty(positionCode))
            {
                return Json(null, JsonRequestBehavior.AllowGet);
            }

            var response = await _apiWFService.GetPositionConditionRead(positionCode, masterRequestCode);
            // A null response becomes an empty list so ToDataSourceResult can page and sort it in
            // memory.
            var condition = response.Response ?? new List<MasterRequestsConditionModel>();
            return Json(condition.ToDataSourceResult(request)
                , JsonRequestBehavior.AllowGet);
        }



        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3442 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            var msg = string.Empty;
            model.RequestTypeCode = RequestTypeInt;
            // Privilege 3442 is checked again in code; a failure returns the unauthorized view,
            // not a JSON result.
            if (!CommonHelper.CheckAuthorization(3442))
            {
                return View(UnAuthorized);
            }
            // Edit rules run before model validation, so a locked request gets its own message.
            if (model.MasterRequestCode != null)
            {
                if (model.HaveAnyApproval || model.MainType != 0 || model.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            WebApiResponse<MasterRequestPostResponseModel> response;
            // A present request code means an edit of that request, and a missing one means a new
            // request.
            if (model.MasterRequestCode.HasValue)
            {
                // Edit
                response = await _apiWFService.EditTransferRequestFromDepartment(model, model.MasterRequestCode);
            }
            else
            {
                // Create
                response = await _apiWFService.AddTransferRequestFromDepartment(model);
            }

            if (!response.IsSucceded)
            {
                return Json(new { success = false, message = response.Message });
            }
            msg = ValidationMessageRes.SaveSuccessWithSendingEmail;

            #region Signlar

            // Reached only after a successful save, so clients are notified only of saved changes.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            #endregion

            return Json(new { success = response.IsSucceded, message = msg });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3443 })]
        public async Task<ActionResult> Delete(int id)
        {
            #region Autherization

            // Privilege 3443 is checked again in code, and a failure returns the unauthorized
            // view.
            if (!CheckAuthorization(3443))
            {
                return View(UnAuthorized);
            }

            #endregion

            var status = false;
            var message = string.Empty;
            // Service exceptions are logged and reported as a general error in the same JSON
            // shape.
            try
            {
                var response = await _apiWFService.RemoveTransferRequestFromDepartment(id);
                if (response.IsSucceded)
                {
                    status = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Transfer Request Error", false);
            }

            #region Signlar

            // Clients are notified only when the delete succeeded.
            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            #endregion

            return Json(new { success = status, message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3449 })]
        public async Task<ActionResult> Cancel(int id)
        {
            var status = false;
            var message = string.Empty;
            var dateTimeSaudi = GetClientDateTime(DateTime.UtcNow);
            var currentHijriData = DateUtilities.ConvertDateToHijri(dateTimeSaudi, 0);
            try
            {
                // The cancel model is built from the id, the current user and the client-time
                // dates; a failed response leaves the status false and the message empty.
                var factory = new ApiMasterRequestsModel();
                factory.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, dateTimeSaudi, currentHijriData);
                var response = await _apiWFService.CancelRequest(factory);
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Transfer Request From Department Error", false);
            }
            #region Signlar

            // Unlike save and delete, cancel notifies the hub whether or not it succeeded.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            #endregion

            // AllowGet lets this JSON result be returned to GET requests as well.
            return Json(new { success = status, message }, JsonRequestBehavior.AllowGet);
        }


        public async Task<ActionResult> TransferRequestSignatures(int id)
        {
            var response = await _apiWFService.GetMasterRequestsSignatures(id);
            var vm = response.Response;
            // Renders the partial view named after this action with the signatures of the request.
            return PartialView(vm);
        }

        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiWFService.GetTransferRequestFromDepartmentDetails(id);
            var model = response.Response;
            return PartialView(model);
        }

        public async Task<ActionResult> GetRequestConditionById_Read([DataSourceRequest] DataSourceRequest request, int masterRequestCode)
        {
            var response = await _apiWFService.GetRequestsConditionById(masterRequestCode);
            // Kendo applies the grid's paging and sorting to the condition list the service
            // returns.
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        public async Task<ActionResult> GetTransferReasons()
        {
            var response = await _apiWFService.GetTransferReasons();
            // A failed call returns a JSON null instead of the service's response data.
            var vm = response.IsSucceded ? response.Response : null;
            return Json(vm, JsonRequestBehavior.AllowGet);
        }
    }

}
