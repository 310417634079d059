/*
 * Serves the financial payment request workflow screens: the search grid, the create, edit and
 * copy form, save, delete, cancel, the details page, an employee lookup and two report pages. Each
 * action forwards to the workflow API service, whose integration header is set once in the
 * constructor for this request type. The fixed request type number is stamped onto the search and
 * save models, so the client cannot change it. Actions that change data return JSON with a status
 * and a message, log exceptions instead of rethrowing them, and notify the workflow hub only after
 * a success.
 */
using BLL.Base;
using BLL.Personal;
using BLL.Recruitment;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP;
using Models.Personal;
using Models.DALTATOWebClients;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web.Mvc;
using static DALTATO.Integration.Dto.HeaderData;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class FinancialPaymentRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Fixed request type for every action here; the int form below is what the API calls and
        /// models take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.FinancialPaymentRequest;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        private readonly IApiWorkFlowService _apiWFService;

        public FinancialPaymentRequestController(IApiWorkFlowService apiWfService)
        {
            this._apiWFService = apiWfService;
            // Set per controller instance, before any action runs, so every later service call
            // carries headers for this request type.
            _apiWFService._integrationManager.HeaderData = CreateHeaderData(RequestTypeInt);
        }

        #region Operation

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Controllers.SecurityPrivilegeList.FinancialPaymentRequestSearch })]
        public async Task<ActionResult> Index()
        {
            // Only a null wrapper is treated as failure here; the response inside it is read
            // without a null check.
            var apiRepo = await _apiWFService.GetRequestType(RequestTypeInt);

            if (apiRepo == null)
                return View(ApiResponseFailure);
            var requestTypeModel = apiRepo.Response;

            ViewBag.RequestTypeRepoPrint = requestTypeModel.RequsetPrint;
            return View();
        }


        public async Task<ActionResult> FinancialPaymentRequest_Read([DataSourceRequest]DataSourceRequest request, RequestSearch searchModel)
        {
            // Whatever the client posted for user and request type is overwritten, so the search
            // always runs for the signed-in user and this request type.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;

            // Turns the Kendo grid's page, size and sort settings into the API's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var apiRepo = await _apiWFService.GetSearchFinancialPaymentRequest(searchModel);
            var apiResult = apiRepo.Response;

            // A null result becomes an empty paging result, so the grid gets zero rows instead of
            // a null payload.
            if (apiResult == null)
                apiResult = new PagingResult<WfFinancialPaymentRequestOutPutGridModel>();

            return Json(this.ConvertPagingResultToDataSourceResult(apiResult), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Controllers.SecurityPrivilegeList.AddEditFinancialPaymentRequest, (int)Controllers.SecurityPrivilegeList.CopyFinancialPaymentRequest })]
        public async Task<ActionResult> Save(int? id)
        {
            ApiMasterRequestsModel model;
            // Client-local time gives both the Gregorian stamp and the Hijri stamp derived from
            // it.
            var arabicDateTime = GetClientDateTime(DateTime.UtcNow);

            // A supplied id serves both edit and copy, which is why either privilege is accepted;
            // the loaded model is reset for the current user before the form shows it.
            if (id != null)
            {
                var apiRepo = await _apiWFService.GetFinancialPaymentRequest(id);
                model = apiRepo.Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, arabicDateTime, arabicDateTime.ConvertDateToHijri(), CurrentLanguage);
                model.FinancialPaymentRequestNavigations.MasterRequestCode = (int)id;
            }
            else
            {
                // A new request is prefilled with the signed-in user's user and employee codes and
                // both date stamps.
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, arabicDateTime, arabicDateTime.ConvertDateToHijri());
                // Users without an employee code get the blank form and skip the track lookup,
                // which needs an employee.
                if (CurrentUser.EmployeeCode == null)
                    return PartialView(model);


                var apiTrackRep = await _apiWFService.GetEmployeeTrack(model.EmployeeCode.GetValueOrDefault(), RequestTypeInt);
                var apiTrackModel = apiTrackRep.Response;

                if (apiTrackModel != null)
                {
                    // Chooses the Arabic or English track name by the UI language; a null track id
                    // becomes 0.
                    model.TrackName = (CurrentLanguage == Languages.Arabic) ? apiTrackModel.TrackName : apiTrackModel.TrackNameEn;
                    model.TrackCode = apiTrackModel.TrackId.GetValueOrDefault();
                }
            }


            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Controllers.SecurityPrivilegeList.AddEditFinancialPaymentRequest })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            try
            {
                // For edits, the stored record is reloaded and the edit is refused if it is
                // missing, already has an approval, is not an Operation main type, or was created
                // by another user. This check runs before model validation, so such edits are
                // refused even when the posted data is valid.
                if (model.MasterRequestCode != null)
                {
                    var storedRepo = await _apiWFService.GetFinancialPaymentRequest(model.MasterRequestCode);
                    var stored = storedRepo?.Response;
                    if (stored == null || stored.HaveAnyApproval || stored.MainType != (int)RequestMainType.Operation || stored.CreatedBy != CurrentUser.UserCode)
                        return Json(new { status = false, message = Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction });
                }

                if (!ModelState.IsValid)
                    return Json(new { status = false, message = GetModelError() });


               string message = string.Empty;
                // A null code means insert; otherwise the posted code picks the record to edit.
                var insert = model.MasterRequestCode == null;
                model.RequestTypeCode = RequestTypeInt;
                var apiRepo = insert ? await _apiWFService.AddFinancialPaymentRequest(model) : await _apiWFService.EditFinancialPaymentRequest(model, model.MasterRequestCode);
                // The API's own failure message is passed straight back to the client.
                if (!apiRepo.IsSucceded)
                    return Json(new { status = false, message = apiRepo.Message });

                message = ValidationMessageRes.SaveSuccessWithSendingEmail;
                // The hub is notified only after the API reports success.
                StartWorkFlowHub((RequestType)RequestTypeInt);
                return Json(new { status = apiRepo.IsSucceded, message = message });
            }
            catch (Exception ex)
            {
                // The exception is logged in full, while the client only gets the general error
                // text.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase_Servers, "Save Financial Payment  Request Error");
                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Controllers.SecurityPrivilegeList.DeleteFinancialPaymentRequest })]
        public async Task<ActionResult> Delete(int id)
        {
            // Both values are assigned in every branch, including the catch, before they are used
            // below.
            bool status;
            string message;

            try
            {
                var apiRepo = await _apiWFService.RemoveFinancialPaymentRequest(id);

                if (apiRepo.IsSucceded)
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

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase_Servers, "Delete Financial Payment Request Error");
            }
            // The hub is notified only when the removal succeeded.
            if (status == true)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { status = status, message = message });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)Controllers.SecurityPrivilegeList.CancelFinancialPaymentRequest })]
        public async Task<ActionResult> Cancel(int id)
        {
            // These defaults remain if the API fails without throwing, so the client then gets
            // status false with an empty message.
            bool status = false;
            string message = string.Empty;
            var arabicDateTime = GetClientDateTime(DateTime.UtcNow);

            try
            {
                var model = new ApiMasterRequestsModel();
                // The cancel model carries only the request id, the cancelling user and both
                // timestamps.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, arabicDateTime, arabicDateTime.ConvertDateToHijri());

                var apiRepo = await _apiWFService.CancelRequest(model);

                if (apiRepo.IsSucceded)
                {
                    message = Models.WorkFlow.Resources.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }


            }
            catch (Exception ex)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;

                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase_Servers, "Cancel Financial Payment  Request Error");
            }

            if (status == true)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new { status = status, message = message });
        }

        public async Task<ActionResult> Details(string strId)
        {
            try
            {
                // The route carries an encrypted id, which is decrypted and parsed; a bad token or
                // non-numeric text throws and ends in the catch below.
                var Id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));

                var apiRepo = await _apiWFService.GetFinancialPaymentRequestDetails(Id);
                // Failure returns JSON even though success renders a view, so callers must handle
                // both shapes.
                if (!apiRepo.IsSucceded)
                    return Json(new { status = false, message = apiRepo.Message });

                ApiMasterRequestsModel request = apiRepo.Response;
                ViewBag.FinancialPaymentSignatures = request.WfMasterRequestsSignatures;

                // Creator name is taken from the navigation record, Arabic or English by UI
                // language.
                request.CreatedByUser = CurrentLanguage == Languages.Arabic ? request.CreatedByNavigation.Arabic_Name : request.CreatedByNavigation.Name;

                // Employee details here come straight from the database repository, not from the
                // workflow API.
                var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                var employeeInfo = repository.GetEmployeeInfo(request.EmployeeCode.GetValueOrDefault());

                employeeInfo.UserImage = await this.GetEmployeeImage(employeeInfo.EmployeeCode);
                ViewBag.EmployeeModel = employeeInfo;

                // Flattens the files of every signature into a single list for the view.
                ViewBag.PreviousMasterRequestsSignatureFiles = request.WfMasterRequestsSignatures.SelectMany(x => x.MasterRequestsSignatureFiles).ToList();
                return View(request);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase_Servers, "Details Financial Payment  Request Error");

                return Json(new { status = false, message = ValidationMessageRes.GeneralError });
            }
        }

        public async Task<JsonResult> GetEmployeeInfo(int employeeCode)
        {
            var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The response is read without a null check. A missing hiring date becomes
            // DateTime.MinValue and is formatted as 01/01/0001.
            var apiRepo = await _apiWFService.GetEmployeeInfoWithTheFoundation(employeeCode);
            var employeeInfo = apiRepo.Response;


            return Json(new
            {
                Foundation = employeeInfo.FoundationName,
                Job = CurrentLanguage == Languages.Arabic ? employeeInfo.PositionNameAr : employeeInfo.PositionName,
                HiringDateGregorian = employeeInfo.HiringDate.GetValueOrDefault().ToString("dd/MM/yyyy"),
                ResidenceNumber = employeeInfo.ResidenceNumber,
                HiringDateHijri = employeeInfo.HiringDateHijri,
                FinicalCostCenterCode = employeeInfo.FinicalCostCenterCode,
            }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Reports

        public ActionResult FinancialPaymentReportDetails(long id)
        {
            // The report view receives a where clause limited to this request; id 42 gives "where
            // [WF_FinancialPaymentRequest].MasterRequestCode = 42". Because id is a long, only
            // digits and a sign can reach the text.
            ViewBag.Filter = "where [WF_FinancialPaymentRequest].MasterRequestCode = " + id.ToString();


            // AJAX callers get the report as a partial for embedding; direct requests get the full
            // page.
            if (Request.IsAjaxRequest())
                return PartialView("Report");

            return View("Report");
        }

        public ActionResult FinancialPaymentEmployeesReport(RequestSearch searchModel)
        {
            // The shared workflow helper builds the report filter from the same search fields the
            // grid uses.
            StringBuilder strFilter = this.GetFilterWfReport(searchModel);

            ViewBag.Filter = strFilter;


            // The search model goes to the view in both cases, so the report page can show the
            // applied criteria.
            if (Request.IsAjaxRequest())
                return PartialView("EmployeesReport", searchModel);

            return View("EmployeesReport", searchModel);
        }

        #endregion

    }
}
