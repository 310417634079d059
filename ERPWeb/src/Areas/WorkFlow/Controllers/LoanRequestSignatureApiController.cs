/*
 * Serves the loan-request signature screens of the workflow area, taking data from an API workflow
 * service instead of the database. The constructor stamps the service's integration manager with
 * header data for the loan request type, so calls from this controller carry it. Index puts the
 * request type's comment and print settings into the ViewBag. LoanRequest_Read pages the current
 * user's signatures for a Kendo grid and keeps the page in TempData. The GET Save decrypts the
 * signature and request ids and builds the signing form, and the POST Save stores each submitted
 * decision, then notifies the workflow hub unless every attempted save failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using BLL.Personal;
using BLL.WorkFlow;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using DALTATOWebClients;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class LoanRequestSignatureApiController: WorkFlowBaseController
    {
        #region Properties

        /// <summary>
        /// Fixed request type that is passed to the service lookups and to the workflow hub.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.LoanRequest;
        /// <summary>
        /// Integer form of the request type, which the header data factory takes.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;

        /// <summary>
        /// Peek reads TempData without marking the entry for removal, so the last grid page
        /// survives later requests. When nothing is stored, the getter hands back a new empty
        /// result.
        /// </summary>
        private PagingResult<LoanRequestSignatureGridModel> LoanRequestSignaturesModel
        {
            get => (PagingResult<LoanRequestSignatureGridModel>)(TempData.Peek("LoanRequestSignatureGridModel") ??
                                               new PagingResult<LoanRequestSignatureGridModel>());
            set => TempData["LoanRequestSignatureGridModel"] = value;
        }
        #endregion

        public LoanRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Set once per controller instance, before any action runs.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #region Loan Request Transaction

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3130 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // A null result makes the action show the failure view instead of the page.
            var apiResultRequestType = await _apiWFService.GetRequestType(RequestTypeEnum);
            if (apiResultRequestType == null)
                return View(ApiResponseFailure);

            var requestType = apiResultRequestType.Response;
     
            ViewBag.SignatureRefusedCommentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.RequestTypeRepoPrint = requestType.RequsetPrint;
            // The id is passed on only when the page is opened for one specific request.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;
            return View();
        }

        public async Task<ActionResult> LoanRequest_Read([DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel, bool? isSearch)
        {
            // Turns the Kendo page, sort and filter state into the service's paging request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Replaces any user id sent by the client with the signed-in user's code, so the grid
            // lists only that user's signatures.
            searchModel.SrchUserId = CurrentUser.UserCode;
            var apiResponse = await _apiWFService.GetLoanRequestSignaturesByUser(searchModel);
            // The page is cached in TempData through the property, and the next line falls back to
            // an empty result when the service returns none.
            LoanRequestSignaturesModel = apiResponse.Response;

            return Json(ConvertPagingResultToDataSourceResult(LoanRequestSignaturesModel ?? new PagingResult<LoanRequestSignatureGridModel>()), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3132, 3131 })]
        public async Task<ActionResult> Save(string strId, string strRequestId)
        {
            // The attribute admits either privilege, but opening the form also needs 3131
            // explicitly.
            if (!CommonHelper.CheckAuthorization(3131))
                return View(UnAuthorized);
            // Both ids arrive encrypted in the URL. A decrypted value that is not numeric makes
            // Convert.ToInt32 throw.
            var id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            var requestId = Convert.ToInt32(EncryptionManager.DecryptUrl(strRequestId));
            var apiResult = await _apiWFService.PrepareLoanRequestsSignatures(id, requestId);

            var result = apiResult.Response;
            var loanRequest = result.LoanRequest;

            // Picks the signature row being signed out of the request's signature list. When none
            // matches, the step number falls back to 0, both here and in the model.
            var sig = loanRequest.LoanRequestSignatures.FirstOrDefault(x => x.LoanRequestSignatureId == id);
            ViewBag.StepNumber = sig?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = loanRequest.TrackIsOrdered;
            var employeeInfo = result.Employee;

            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);

            ViewBag.EmployeeModel = employeeInfo;
            ViewBag.LoanRequest = loanRequest;
            ViewBag.SignatureApprovedCommentMandatory = result.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = result.SignatureRefusedComentMandatory;

            ViewBag.TotalSalary = 0;
            
            ViewBag.ShowTotalSalary = false;
            // Total salary is shown only for employees in the current user's full-option list.
            // Otherwise it stays at 0 and hidden.
            if (CurrentUser.UserEmployeesFullOption.Contains(loanRequest.EmployeeId))
            {
                ViewBag.ShowTotalSalary = true;
                ViewBag.TotalSalary = loanRequest.TotalSalary;
            }


            ViewBag.CalculationNumbers = CommonHelper.GetCalculationNumber();
            ViewBag.Months = CommonHelper.GetMonths();
            ViewBag.Years = CommonHelper.GetNextYears(1);
            
            // The ids in the model are the decrypted integers, not the encrypted strings the
            // action received.
            return View(new LoanRequestSignatureApiModel
            {
                LoanRequestSignatureId = id,
                LoanRequestId = requestId,
                StepNumber = sig?.StepNumber ?? 0,
                RecordAddDate = loanRequest.RecordAddDate,
                RequestDateHijri = loanRequest.RequestDateHijri,
                RequestSignaturesFiles = result.RequestSignaturesFiles,
                EmployeeInstallmentHistory = result.EmployeeInstallmentHistory

            });
        }

        #region Ajax

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3132 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<LoanRequestSignatureApiModel>))]
        public async Task<ActionResult> Save(List<LoanRequestSignatureApiModel> lstRequestSignatureModel)
        {
    
            if (!CommonHelper.CheckAuthorization(3132))
                return View(UnAuthorized);

            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;


            // A single row left at Approved 0 rejects the whole batch before any signature is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new g<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }
            var apiResult = await _apiWFService.GetRequestType(RequestTypeEnum);
            var requestType = apiResult.Response;
            var employeeRepoManager = new EmployeeRepository(ConnectionString, CurrentLanguage);


            foreach (var item in lstRequestSignatureModel)
            {
                // Each item is saved in its own try block, so one failing item does not stop the
                // rest. Example: with three rows, where the second throws, the exception is logged
                // and the first and third are still saved.
                try
                {

                    if (item.Approved != 0)
                    {
                        var apiResultSave = await _apiWFService.SaveLoanRequestSignature(item);
                        var res = apiResultSave.Response;
                        var isSucceeded = apiResultSave.IsSucceded;
                        // Only the message of the last processed item survives the loop. It is
                        // used only when no item was saved.
                        message = apiResultSave.Message;
                        if (!isSucceeded)
                            anyException = true;
                        else
                            anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Application, $"Save Loan Request Signature Error");

                }
            }

            // When no request was saved the caller gets the failure and the service's own message, or
            // the generic save-failed text when that is empty. With several, partial failures
            // still report success.
            if (anyException && !anySuccess)
                return Json(new g<bool, string>(false, string.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message ));

            // Reached when at least one save succeeded, or when nothing failed.
            StartWorkFlowHub(RequestTypeEnum);

            // Mixed outcome. The call still reports success, but with the text saying some rows
            // had errors.
            if (anyException)
                return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));

            return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));


        }

        #endregion


        #endregion
    }
}
