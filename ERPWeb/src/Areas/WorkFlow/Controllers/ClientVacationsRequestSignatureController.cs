/*
 * Handles the approver side of client vacation requests. It provides a grid of the current user's
 * signatures for this request type, a form that loads balances and employee data for one
 * signature, and a post that records approve or reject decisions. The constructor stamps
 * integration header data for this request type onto the injected workflow service, so every later
 * call in the controller carries it. All reads and saves go through that service, and results
 * reach the views through ViewBag or JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using BLL.Base;
using ERPWeb.Helper;
using Models.Base;
using Models.WorkFlow;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ClientVacationsRequestSignatureController : WorkFlowBaseController
    {
        #region Properties
        readonly IApiWorkFlowService _apiWFService;
        /// <summary>
        /// Fixed request type used for the header data, the grid filter and the hub notification;
        /// the int copy is the form the service calls take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ClientVacation;
        private const int RequestTypeInt = (int)RequestTypeEnum;
        #endregion
        
        #region Constructor
        public ClientVacationsRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Runs on every construction, before any action, so each service call made by this
            // controller goes out with the client vacation request type in its header.
            _apiWFService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }
        #endregion

        #region Index
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)HR.ClientVacationsRequestSignatures })]
        [Audit()]
        public async Task<ActionResult> Index(int? requestId)
        {
            // Only a null result is treated as failure here, and the view then gets the failure
            // model instead of the request type settings.
            var apiResult = await _apiWFService.GetRequestType(RequestTypeInt);
            if (apiResult == null)
            {
                return View(ApiResponseFailure);
            }
            var requestType = apiResult.Response;

            // The comment-mandatory flags and the print report come from the request type
            // definition, so the view can apply them without another call.
            ViewBag.SignatureRefusedComentMandatory = requestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestType.SignatureApprovedCommentMandatory;
            ViewBag.RequestTypeRepoPrint = requestType.RequsetPrint;
            // ViewBag.RequestId stays unset when no id is passed in.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            return View();
        }
        #endregion Index

        #region Read ClientVacations Request
        public async Task<ActionResult> ClientVacationsRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel, bool? isSearch)
        {
            // Whatever the client sent for request type and user is overwritten, so the grid only
            // returns this request type's signatures for the logged-in user. The Srch date fields
            // are copied into the creation-date and request-date ranges that the service filters
            // on.
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.FromCreationDate = searchModel.SrchFromDate;
            searchModel.ToCreationDate = searchModel.SrchToDate;
            searchModel.FromRequestDate = searchModel.SrchRequestFromDate;
            searchModel.ToRequestDate = searchModel.SrchRequestToDate;
            searchModel.SrchUserId = CurrentUser.UserCode;


            var apiResult = await _apiWFService.GetRequestSignatureByClientUser(searchModel);
            var dt = apiResult.Response;
            // Kendo paging, sorting and filtering are applied by ToDataSourceResult to the
            // collection the service returned.
            return Json(dt.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save Index
        /// <summary>
        /// Opening the form needs either the approve or the reject privilege.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)HR.ApproveClientVacationsRequest,
                                                               (int)HR.RejecteClientVacationRequest })]
        public async Task<ActionResult> Save(string strId, string strRequestId, string strBranchId)
        {
            // The three ids arrive encrypted in the URL. Each is decrypted and then converted, so
            // a decrypted value that is not a number makes Convert throw before any service call.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            int branchId = Convert.ToInt32(EncryptionManager.DecryptUrl(strBranchId));
            var prepareSignatureApi = await _apiWFService.PrepareClientVacationRequestSignature(id, requestId, branchId);
            var prepareSignatureRes = prepareSignatureApi.Response;
            ViewBag.IsReplacementEmployee = prepareSignatureRes.IsReplacementEmployee;
            ViewBag.RequestModel = prepareSignatureRes.CombinedVacationRequest;
            ViewBag.Annual = prepareSignatureRes.Annual;
            ViewBag.DayOff = prepareSignatureRes.DayOff;
            ViewBag.Holiday = prepareSignatureRes.Holiday;
            ViewBag.OtherBalance = prepareSignatureRes.OtherBalance;
            var e = prepareSignatureRes.EmployeeInfo;
            // The employee image is fetched by employee code and attached to the employee info
            // before it is handed to the view.
            e.UserImage = await GetEmployeeImage(e.EmployeeCode);
            ViewBag.EmployeeModel = e;
            ViewBag.VacationTypes = prepareSignatureRes.VacationTypes;
            ViewBag.MissionPlaces = prepareSignatureRes.MissionPlaces;
            // Balances after the requested vacation are passed alongside the current ones set
            // above.
            ViewBag.AnnualAfter = prepareSignatureRes.AnnualAfter;
            ViewBag.DayOffAfter = prepareSignatureRes.DayOffAfter;
            ViewBag.HolidayAfter = prepareSignatureRes.HolidayAfter;
            ViewBag.OtherBalanceAfter = prepareSignatureRes.OtherBalanceAfter;
            ViewBag.IsVacCollectCodeValid = prepareSignatureRes.IsVacCollectCodeValid;
            ViewBag.SalaryAdvanceRequired = prepareSignatureRes.SalaryAdvanceRequired;
            ViewBag.AirTicketRequired = prepareSignatureRes.AirTicketRequired;
            ViewBag.IsHaveDisclaimer = prepareSignatureRes.IsHaveDisclaimer;
            ViewBag.VacationShowAirTicketRequired = prepareSignatureRes.VacationShowAirTicketRequired;
            ViewBag.VacationShowSalaryAdvanceRequired = prepareSignatureRes.VacationShowSalaryAdvanceRequired;
            ViewBag.SignatureRefusedComentMandatory = prepareSignatureRes.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = prepareSignatureRes.SignatureApprovedCommentMandatory;
            // This model carries the ids the form posts back. VacationRequestId becomes 0 when the
            // combined request has none.
            return View(new ApiCombinedVacationsRequestSignatureModel
            {
                VacationRequestSignatureId = id,
                UnitNumber = requestId,
                RepacementName = prepareSignatureRes.ReplacementEmployeeName,
                StepNumber = prepareSignatureRes.StepNumber,
                AddTrackDisclaimer = prepareSignatureRes.AddTrackDisclaimer,
                VacationRequestId = prepareSignatureRes.CombinedVacationRequest.VacationRequestId.GetValueOrDefault()
            });
        }
        /// <summary>
        /// Posting needs only the approve privilege. JsonFilter binds the request body to the list
        /// parameter.
        /// </summary>
        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)HR.ApproveClientVacationsRequest })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiCombinedVacationsRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiCombinedVacationsRequestSignatureModel> lstRequestSignatureModel, bool fromSaveIndex)
        {
            string message = string.Empty;
            bool anyException = false;
            bool anySuccess = false;
            DateTime currentUTCDate = DateTime.UtcNow;
            // The client-local time is computed once, so every row in the batch gets the same
            // signature date, time and Hijri date.
            var clientDateTime = GetClientDateTime(currentUTCDate);

            // If any row still has the placeholder action, the whole batch is refused before
            // anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == (int)RequestApprove.SelectAction))
            {
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SelectAnotherOption });
            }

            foreach (var item in lstRequestSignatureModel)
            {

                try
                {
                    item.FromSaveIndex = fromSaveIndex;
                    item.SignatureDate = clientDateTime;
                    item.SignatureTime = clientDateTime.ToString("HH:mm:ss");
                    item.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientDateTime); ;

                    item.UserId = CurrentUser.UserCode;

                    // Every signature saved from this screen is sent as the first turn.
                    item.Turn = (int)Turns.First;
                    var apiResult = await _apiWFService.SaveClientVacationRequestSignature(item);
                    // Only the last row's message survives the loop, whether that row succeeded or
                    // failed.
                    message = apiResult.Message;
                    if (apiResult.IsSucceded == false)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save  Client Vacation Request Signature Error", false);
                }
            }

            // Failure is returned only when some row failed and none succeeded. For example, with
            // three rows where one fails, the result is success true with the last message or the
            // partial-error text. An empty list has neither flag set, so it reaches the success
            // branch.
            if (anyException && !anySuccess)
            {
                return Json(new { success = false, message = string.IsNullOrEmpty(message) ? Models.Base.Resources.ValidationMessageRes.SaveFailed : message });
            }
            else
            {
                // The hub for this request type is notified once per post, whenever the batch is
                // not a total failure.
                StartWorkFlowHub(RequestTypeEnum);
                if (anyException)
                {
                    return Json(new { success = true, message = string.IsNullOrEmpty(message) ? Models.Base.Resources.ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows : message });
                }
                else
                {
                    return Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccessWithSendingEmail });
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Loads the combined vacation signatures for one request and branch and renders them as a
        /// partial view.
        /// </summary>
        public async Task<ActionResult> ClientVacationsRequestSignatures(long id, int branchId)
        {
            var apiResult = await _apiWFService.GetCombinedVacationRequestSignaturesByBranch(id, branchId);
            var dt = apiResult.Response;
            var isAjax = Request.IsAjaxRequest();
            return PartialView(dt);
        }
        #endregion

    }
}
