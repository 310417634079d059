/*
 * Handles MVC actions for business card print requests, which are one request type in the workflow
 * area. Each action passes its read, save, delete or cancel work to the injected
 * IApiWorkFlowService and returns a view or JSON. The constructor stamps this request type on the
 * service's integration header before any action runs, so every service call from this controller
 * carries it. A POST save first re-reads the stored request and refuses to edit one that already
 * has action or was created by another user. A successful add, delete or cancel then calls
 * StartWorkFlowHub for this request type.
 */
using BLL.Personal;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PrintBusinessCardRequestController : WorkFlowBaseController
    {
        #region Properties
        /// <summary>
        /// The enum and int forms are the same value; the int form is used for the integration
        /// header, search filters and RequestTypeCode.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.RequestForPrintBusinessCard;
        private const int RequestTypeInt = (int)RequestType.RequestForPrintBusinessCard;
        #endregion
        #region Constructors

        private readonly IApiWorkFlowService _apiWorkFlowService;

        public PrintBusinessCardRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // This sets the header on the injected service's integration manager, not per call, so
            // it covers every request this controller sends through that service instance.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15135 })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // Index fills ViewBag.CardLanguage from the service before the view renders, so the
            // view can offer the card language choices.
            var response = await _apiWorkFlowService.GetCardLanguage();
            ViewBag.CardLanguage = response.Response;
            return View();
        }
        #endregion

        #region ShowRequest
        public async Task<ActionResult> PrintBusinessCardRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user and request type are always overwritten here, whatever the grid posted, so
            // the search stays scoped to the current user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A null main type becomes 0 before the search is sent.
            searchModel.SrchMainType = searchModel.SrchMainType ?? (byte)0;
            searchModel.SrchRequestType = RequestTypeInt;
            // The Kendo grid request is turned into the service's paging form, and the paged
            // result is turned back into a DataSourceResult for the grid on return.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = await _apiWorkFlowService.GetSearchPrintBusinessCardRequest(searchModel);

            return Json(ConvertPagingResultToDataSourceResult(result.Response), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region SaveRequest
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15137, 15136 })]
        public async Task<ActionResult> Save(int? id)
        {
            // The client's local time is derived from UtcNow and stamped twice, once as a
            // Gregorian date and once converted to Hijri.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            // When an id is given, the stored request is loaded and prepared for editing with the
            // current user, client time and language. Otherwise a new model is created for the
            // current user and employee.
            if (id.HasValue)
            {
                var resonse = await _apiWorkFlowService.GetPrintBusinessCardRequest((object)id.GetValueOrDefault());
                model = resonse.Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                // A user without an employee code gets the blank form with no track. Otherwise the
                // employee's track for this request type is copied in when found, and a null
                // TrackId becomes TrackCode 0.
                if (!CurrentUser.EmployeeCode.HasValue)
                    return PartialView(model);
                var resonse = await _apiWorkFlowService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, RequestTypeInt, false);
                if (resonse.Response != null)
                {
                    model.TrackName = resonse.Response.TrackName;
                    model.TrackCode = resonse.Response.TrackId.GetValueOrDefault();
                }
            }
            return PartialView(model);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15139 })]
        [HttpPost]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // An edit is refused with one message if the stored request is missing, has any
            // approval, is no longer Waiting, or was created by someone other than the current
            // user.
            if (model.MasterRequestCode != null)
            {
                var storedResponse = await _apiWorkFlowService.GetPrintBusinessCardRequest((object)model.MasterRequestCode);
                var stored = storedResponse?.Response;
                if (stored == null || stored.HaveAnyApproval || stored.MainType != (int)ApprovalStatus.Waiting || stored.CreatedBy != CurrentUser.UserCode)
                    return Json(new { status = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
            }
            var method = string.Empty;
            // isAdd is captured before the save, so the workflow hub is started only for newly
            // added requests and not for edits.
            bool isAdd = model.MasterRequestCode == null;
            model.RequestTypeCode = RequestTypeInt;
            DALTATO.Integration.Dto.WebApiResponse<MasterRequestPostResponseModel> result;
            if (model.MasterRequestCode != null)
            {
                result = await _apiWorkFlowService.EditPrintBusinessCardRequest(model, model.MasterRequestCode);
            }
            else
            {
                result = await _apiWorkFlowService.AddPrintBusinessCardRequest(model);
            }
            // On failure the service's own message is passed back to the client.
            if (!result.IsSucceded)
            {
                return Json(new { status = false, message = result.Message });
            }
            method = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail;
            if (isAdd)
                StartWorkFlowHub(RequestType.RequestForPrintBusinessCard);

            return Json(new { status = result.IsSucceded, message = method });
        }
        #endregion
        #region DeleteRequest
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15138 })]
        public async Task<ActionResult> Delete(int id)
        {
            // Every path sets status and message. A thrown exception is logged and reported as
            // GeneralError, and the hub is started only when the removal succeeded.
            bool status;
            string message;
            try
            {
                var result = await _apiWorkFlowService.RemovePrintBusinessCardRequest(id);
                if (result.IsSucceded)
                {
                    status = true;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Errors, "Delete PrintBusinessCard Request Error");
            }
            if (status)
                StartWorkFlowHub(RequestType.RequestForPrintBusinessCard);

            return Json(new { status, message });
        }
        #endregion

        #region CancelRequest

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15140 })]
        [HttpPost]
        public async Task<ActionResult> Cancel(int id)
        {
            // This repeats the 15140 privilege check in code, and returns the UnAuthorized view
            // when it fails.
            if (CheckAuthorization(15140) == false)
            {
                return View(UnAuthorized);
            }
            // Status stays false unless CancelRequest succeeds; if the service reports failure,
            // the message is still an empty string.
            bool status = false;
            string message = "";
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var GetRequest = await _apiWorkFlowService.GetPrintBusinessCardWithOutSigById(id);
                var model = GetRequest.Response;
                var storedResponse = await _apiWorkFlowService.GetPrintBusinessCardRequest((object)id);
                var stored = storedResponse?.Response;
                // Only the request's creator may cancel. A missing request, or one owned by
                // someone else, returns GeneralError without calling CancelRequest.
                if (stored == null || stored.CreatedBy != CurrentUser.UserCode)
                    return Json(new { status = false, message = Models.Base.Resources.ValidationMessageRes.GeneralError });
                // The cancel is sent as a fresh model built from the id, the current user and the
                // client time in both Gregorian and Hijri form, not from the stored request.
                ApiMasterRequestsModel request = new ApiMasterRequestsModel();
                request.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, DateUtilities.ConvertDateToHijri(clientDateTime));
                var result = await _apiWorkFlowService.CancelRequest(request);
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = Models.Base.Resources.ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Errors, "Cancel PrintBusinessCard Request Error");
            }
            if (status)
                StartWorkFlowHub(RequestType.RequestForPrintBusinessCard);

            return Json(new { status = status, message = message });

        }
        #endregion
        #region RequestSignaturesStatus
        /// <summary>
        /// This returns the request's signature trail as the shared _RequestSignaturesStatus
        /// partial.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var signaturesResult = await _apiWorkFlowService.GetMasterRequestsSignatures(id);
            var trace = signaturesResult.Response;
            return PartialView("_RequestSignaturesStatus", trace);
        }
        #endregion
        #region Details
        /// <summary>
        /// This loads the request details from the service and renders them as a partial view.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var resonse = await _apiWorkFlowService.GetPrintBusinessCardRequestDetails(id);
            var masterRequest = resonse.Response;
            return PartialView(masterRequest);
        }
        #endregion
        #region GetEmployeeInfo
        /// <summary>
        /// This reads straight from EmployeeRepository through ConnectionString and the current
        /// language instead of the API service, and runs synchronously.
        /// </summary>
        public JsonResult GetEmployeeInfo(int employeeCode)
        {
            EmployeeRepository _employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            var model = _employeeRepository.GetEmployeeInfo(employeeCode, null);
            // The hiring date is formatted as dd/MM/yyyy. A null date formats as the default
            // DateTime (year 0001), while the Hijri date is passed through as stored.
            return Json(new
            {
                StartDate = model.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                HiringDateHijri = model.HiringDateHijri,
                EnglishName = model.English_Name,
                ArabicName = model.Arabic_Name,
                PositionName = model.PositionName,
                PositionNameAr = model.PositionNameAr,
                SectionNameEn = model.SectionNameEn,
                SectionNameAr = model.SectionNameAr,
                DepartmentNameEn = model.DepartmentNameEn,
                DepartmentNameAr = model.DepartmentNameAr,
                Mobile = model.Mobile,
                Email = model.EMail,

            }, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region GetPrintBusinessCardData
        /// <summary>
        /// This returns the service's full card number list as JSON and allows GET.
        /// </summary>
        public async Task<ActionResult> GetAllCardNo()
        {
            var response = await _apiWorkFlowService.GetAllCardNo();
            var employees = response.Response.ToList();
            return Json(employees, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
