/*
 * An MVC controller for medical inquiry workflow requests, covering the grid listing, create and
 * edit forms, delete, cancel, signature status, details and a filtered report. Every data
 * operation goes through the injected IApiWorkFlowService. The constructor sets that service's
 * integration header with this request type before any action runs. The GET Save builds a form
 * model prefilled with the client-local date and its Hijri form. The POST Save, Delete and Cancel
 * return GOperationResult JSON and call StartWorkFlowHub only when the operation succeeded; for
 * Save, only when a new request was added.
 */
using BLL.Base;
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
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class MedicalInquiryRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The request type this controller handles; its integer form tags searches, saved models,
        /// print lookups and the integration header.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.MedicalInquiryRequst;
        const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;
        public MedicalInquiryRequestController(IApiWorkFlowService apiWFService) : base()
        {
            this._apiWFService = apiWFService;
            // Stores header data built from the request type on the service's integration manager,
            // so later service calls from this controller carry it.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

        }

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15180 })]
        [Audit]
        public async Task<ActionResult> Index()
        {

            var resultPrint = await _apiWFService.GetRequestTypePrint(RequestTypeInt);

            // A null print lookup renders the view with the ApiResponseFailure model instead of
            // the normal index.
            if (resultPrint == null)
            {
                return View(ApiResponseFailure);
            }

            ViewBag.RequestTypeRepoPrint = resultPrint.Response;

            return View();
        }

        public async Task<ActionResult> MedicalInquiryRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // Overwrites any posted user and request type, so the grid only ever searches the
            // current user's requests of this type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var result = (await _apiWFService.GetSearchMedicalInquiryRequest(searchModel)).Response;

            // A null response becomes an empty paging result, so the grid receives an empty data
            // set.
            if (result == null)
            {
                result = new PagingResult<WfMedicalInquiryRequestOutPutGridModel>();
            }

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15181, 15182 })]
        public async Task<ActionResult> Save(int? id)
        {

            // Client-local time derived from UTC; it supplies the Gregorian date and, through
            // ConvertDateToHijri, the Hijri date for the stamps below.
            var cl_Date = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model = null;
            if (id.HasValue)
            {
                // Edit path: loads the stored request, then SetFactoryBeforeEdit stamps it with
                // the current user, the date, the Hijri date and the current language.
                model = (await _apiWFService.GetMedicalInquiryRequest(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, cl_Date, DateUtilities.ConvertDateToHijri(cl_Date, 0), CurrentLanguage);
            }
            else
            {
                // New request: the factory records the user and employee codes. The From and To
                // dates both default to today, in both calendars.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, cl_Date, DateUtilities.ConvertDateToHijri(cl_Date, 0));

                model.MedicalInquiryRequest = new MedicalInquiryRequestModel();
                model.MedicalInquiryRequest.FromDate = cl_Date;
                model.MedicalInquiryRequest.ToDate = cl_Date;
                model.MedicalInquiryRequest.FromDateHijri = DateUtilities.ConvertDateToHijri(cl_Date, 0);
                model.MedicalInquiryRequest.ToDateHijri = DateUtilities.ConvertDateToHijri(cl_Date, 0);


                // A user with no employee code gets the form without track lookup, so TrackName
                // and TrackCode stay unset.
                if (CurrentUser.EmployeeCode.HasValue == false)
                {
                    return PartialView(model);
                }
                var empTrack = await _apiWFService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false);
                if (empTrack != null && empTrack.Response != null)
                {
                    model.TrackName = empTrack.Response.TrackName;
                    // A missing TrackId is stored as 0.
                    model.TrackCode = empTrack.Response.TrackId ?? 0;
                }
            }
            return PartialView(model);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15184 })]
        [HttpPost]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {

            if (model.MasterRequestCode.HasValue)
            {
                var storedRequest = (await _apiWFService.GetMedicalInquiryRequest(model.MasterRequestCode.Value)).Response;
                // An edit is refused if the stored request is missing, has any approval, is not a
                // Main request, or was created by someone else. This check runs before model
                // validation.
                if (storedRequest == null || storedRequest.HaveAnyApproval || storedRequest.MainType != MasterRequestMainType.Main || storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new GOperationResult(false, WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }

            if (ModelState.IsValid == false)
            {
                return Json(new GOperationResult(false, GetModelError()));
            }

            var resultMessage = string.Empty;
            List<EmployeeModel> _selectedEmp = new List<EmployeeModel>();
            // Captured before saving so that the hub starts only for newly added requests, not for
            // edits.
            var isAdd = model.MasterRequestCode.HasValue == false;
            // Forces the request type to this controller's type regardless of the posted value.
            model.RequestTypeCode = RequestTypeInt;


            WebApiResponse<MasterRequestPostResponseModel> serviceRespone;

            if (model.MasterRequestCode.HasValue)
            {
                serviceRespone = await _apiWFService.EditMedicalInquiryRequest(model, model.MasterRequestCode);
            }
            else
            {
                serviceRespone = await _apiWFService.AddMedicalInquiryRequest(model);
            }





            // A failed add or edit returns the service's own message to the client.
            if (serviceRespone.IsSucceded == false)
            {
                return Json(new GOperationResult(false, serviceRespone.Message));
            }

            resultMessage = ValidationMessageRes.SaveSuccessWithSendingEmail;


            //start hub
            if (isAdd)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }



            // IsSucceded is always true at this point, because failures returned earlier.
            return Json(new GOperationResult(serviceRespone.IsSucceded, resultMessage));
        }

        #endregion

        #region Delete
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15183 })]
        [HttpPost]
        public async Task<ActionResult> Delete(int id)
        {
            // Status starts false, so a failed call and a thrown exception both report failure;
            // the hub is started only on success.
            var status = false;
            var resultmessage = string.Empty;
            try
            {
                var serviceRespone = await _apiWFService.RemoveMedicalInquiryRequest(id);

                if (serviceRespone.IsSucceded)
                {
                    status = true;
                    resultmessage = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    resultmessage = ValidationMessageRes.DeleteFailed;
                }

            }
            catch (Exception ex)
            {
                status = false;
                resultmessage = ValidationMessageRes.GeneralError;
                // The exception is logged with its full text, and the client receives only the
                // general error message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete Medical Inquiry Request Error");
            }

            //start hub
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }


            return Json(new GOperationResult(status, resultmessage));
        }

        #endregion

        #region Cancel
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15185 })]
        public async Task<ActionResult> Cancel(int id)
        {
            // A second permission check on privilege 15185 at runtime; on failure it returns the
            // UnAuthorized view rather than a JSON result.
            if (CheckAuthorization(15185) == false)
            {
                return View(UnAuthorized);
            }
            bool status = false;
            string message = string.Empty;

            var cl_Date = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model = null;
            try
            {
                List<EmployeeModel> selectedEmp = new List<EmployeeModel>();
                model = new ApiMasterRequestsModel();
                // Fills the cancel model with the request id, the cancelling user, the date and
                // the Hijri date.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, cl_Date, DateUtilities.ConvertDateToHijri(cl_Date, 0));
                var result = await _apiWFService.CancelRequest(model);
                // If the service reports failure without throwing, status stays false and the
                // message stays empty.
                if (result.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Cancel Medical Inquiry Request Error");
            }


            //start hub
            if (status)
                StartWorkFlowHub(RequestTypeEnum);

            return Json(new GOperationResult(status, message), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region MasterRequestsActionHistory
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {



            // The signatures response is passed to the partial view unchanged, including when it
            // is null.
            var result = (await _apiWFService.GetMasterRequestsSignatures(id)).Response;
            return PartialView("_RequestSignaturesStatus", result);
        }
        #endregion

        #region Details & Print
        public async Task<ActionResult> Details(int id)
        {
            var result = (await _apiWFService.GetMedicalInquiryRequestDetails(id)).Response;

            //set the main request for sub
            if (result != null && result.MainType > 0)
            {
                result.MedicalInquiryRequest = result.ParentRequestNavigation.MedicalInquiryRequest;
                result.ParentRequestNavigation = null;
            }
            return PartialView(result);
        }

        public ActionResult MedicalRequestDetails(int masterRequestCode)
        {
            // A where clause that limits the report to the given master request code; for example,
            // code 42 yields a filter matching MasterRequestCode 42.
            ViewBag.Filter = $" where [WF_MasterRequests].[MasterRequestCode] ={ masterRequestCode}";
            // AJAX callers get the report as a partial view; other requests get the full view with
            // layout.
            if (Request.IsAjaxRequest())
            {
                return PartialView("Report");
            }
            else
            {
                return View("Report");
            }


        }
        #endregion

    }
}
