/*
 * Serves the disclaimer-signature screens for one fixed request type, with every data call going
 * through the injected workflow API service. The constructor puts request-type header data on that
 * service's integration manager before any action runs. Index loads the request-type settings into
 * ViewBag. DisclaimerRequest_Read feeds a Kendo grid with paged rows for the current user. The GET
 * Save decrypts the ids, loads one signature record and builds the form. The POST Save stamps and
 * saves a batch of decisions, then reports one combined outcome and starts the workflow hub.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.HtmlControls;
using ConvertOption = ERPWeb.Helper.GregorianHijriFormatsEnum;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class DisclaimerRequestSignatureApiController : WorkFlowBaseController
    {
        #region [ Props ]

        /// <summary>
        /// Both constants hold the same request type: the enum form is passed to StartWorkFlowHub,
        /// and the int form is used for service calls and header data.
        /// </summary>
        private const RequestType RequestTypeEnum = Models.Base.RequestType.RequestAggreeClausesToReturnToWork;
        private const int RequestTypeInt = (int)Models.Base.RequestType.RequestAggreeClausesToReturnToWork;

        #endregion

        #region [ Services ]

        private readonly IApiWorkFlowService _apiWfService;

        #endregion

        #region [ Ctor ]

        public DisclaimerRequestSignatureApiController(IApiWorkFlowService apiWfService)
        {
            _apiWfService = apiWfService;

            // Set once per controller instance, before any action calls the service, so the
            // service's later requests can use the header built for this request type.
            _apiWfService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        #region [ Actions ]

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ViewRequestDisclaimerSignatureApi })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var settingResponse = await _apiWfService.GetRequestType(RequestTypeInt);
            // A null response renders the default view with ApiResponseFailure as its model, and
            // no settings reach ViewBag.
            if (settingResponse == null)
                return View(ApiResponseFailure);

            var settings = settingResponse.Response;

            ViewBag.SignatureRefusedComentMandatory = settings.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = settings.SignatureApprovedCommentMandatory;
            ViewBag.RequestTypeRepoPrint = settings.RequsetPrint;

            // RequestId is placed in ViewBag only when the caller supplies one.
            if (requestId.HasValue)
                ViewBag.RequestId = requestId;

            return View();
        }

        public async Task<ActionResult> DisclaimerRequest_Read(
            [DataSourceRequest] DataSourceRequest request,
            RequestSearch searchModel, bool? isSearch)
        {
            // The search is always scoped to the signed-in user, and any user id posted by the
            // client is overwritten.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Translates Kendo's page, sort and filter state into the service's paging request,
            // and the paged result is converted back for the grid at the return.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            PagingResult<ApiDisclaimerRequestSignatureModel> response = (await _apiWfService.GetDisclaimerRequestSignaturesByUser(searchModel)).Response;

            // DenyGet means the grid data is returned as JSON only to non-GET requests.
            return Json(ConvertPagingResultToDataSourceResult(response), JsonRequestBehavior.DenyGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {
            (int)SecurityPrivileges.ApproveRequestDisclaimerSignatureApi,
            (int)SecurityPrivileges.ViewDetailsRequestDisclaimerSignatureApi
        })]
        public async Task<ActionResult> Save(string strId, string strRequestId, string strequestTypeId)
        {
            // All three ids arrive encrypted in the URL and are decrypted before parsing, and
            // Convert throws FormatException if a decrypted value is not numeric.
            int id = Convert.ToInt32(EncryptionManager.DecryptUrl(strId));
            long requestId = Convert.ToInt64(EncryptionManager.DecryptUrl(strRequestId));
            long requestTypeId = Convert.ToInt64(EncryptionManager.DecryptUrl(strequestTypeId));

            var disclaimerSignatureResponse = await _apiWfService.GetDisclaimerRequestSignaturesById(id);
            ApiDisclaimerRequestSignatureModel disclaimerSignatureModel = disclaimerSignatureResponse.Response;

            ViewBag.StepNumber = disclaimerSignatureModel.StepNumber;
            ViewBag.TrackIsOrdered = disclaimerSignatureModel.TrackIsOrdered;

            var employeeInfo = disclaimerSignatureModel.EmployeeInfo;
            // The employee image is fetched separately by employee code and attached to the info
            // object before it goes to the view.
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            // The request type chooses which linked request is shown: a resignation request, or
            // otherwise a combined vacations request.
            if (requestTypeId == (long)Models.Base.RequestType.ResignationRequest)
            {
                ViewBag.ResignationRequestModel = disclaimerSignatureModel.ResignationRequestNavigation;
            }
            else
            {
                CombinedVacationsRequestModel vacationsRequestModel = disclaimerSignatureModel.VacationRequestNavigation;
                // The total is the sum of the detail rows' DaysCount values, so details of 3 and 4
                // days show 7.
                vacationsRequestModel.DaysCount = (byte)vacationsRequestModel.CombinedVacationsRequestDetails.Sum(p => p.DaysCount);
                ViewBag.VacationsRequestModel = vacationsRequestModel;

                // Loads the vacation types list that the form needs to show the vacation details.
                var vacationSettingResponse = await _apiWfService.GetVacationTypeSearch(false, true, false);
                ViewBag.VacationTypes = vacationSettingResponse.Response;
            }

            RequestTypeModel settings = disclaimerSignatureModel.RequestType;

            ViewBag.SignatureRefusedComentMandatory = settings.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = settings.SignatureApprovedCommentMandatory;

            // A null disclaimer date becomes DateTime's default, so the message then shows
            // 01/01/0001.
            ViewBag.MsgNotVaildSaveDisclaimerSignature =
                string.Format(ResignationRequestRes.MsgNotVaildSaveDisclaimerSignature,
                                    disclaimerSignatureModel.DisclaimerDate.GetValueOrDefault().ToString("dd/MM/yyyy"));

            // The posted-back model carries only ids, files and decision flags, while employee and
            // request details travel through ViewBag; the long ids are cast back to int here.
            var model = new ApiDisclaimerRequestSignatureModel
            {
                DisclaimerRequestSignatureCode = id,
                RequestCode = (int)requestId,
                RequestTypeId = (int)requestTypeId,
                RequestSignaturesFiles = disclaimerSignatureModel.RequestSignaturesFiles,
                IsVaildDisclaimerDate = disclaimerSignatureModel.IsVaildDisclaimerDate,
                IsUserTypeHasDisclaimerConditions = disclaimerSignatureModel.IsUserTypeHasDisclaimerConditions,
                UserTypeDisclaimerCondition = disclaimerSignatureModel.UserTypeDisclaimerCondition,
                UserTypeCode = disclaimerSignatureModel.UserTypeCode,
                DecisionStatus = disclaimerSignatureModel.DecisionStatus
            };

            return View(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] {
            (int)SecurityPrivileges.ApproveRequestDisclaimerSignatureApi
        })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiDisclaimerRequestSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiDisclaimerRequestSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            string message = string.Empty;
            bool IsSucceded = false;
            bool anySucceded = false;

            // A row with Approved equal to 0 has no decision, and one such row rejects the whole
            // batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new { Succeded = false, Message = ValidationMessageRes.SelectAnotherOption });

            // Created before the loop and shared across iterations, so the success check below
            // always has a response object to read.
            var response = new WebApiResponse<int>();

            foreach (ApiDisclaimerRequestSignatureModel requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    if (requestSignatureModel.Approved != 0)
                    {
                        // One client-local instant feeds the Gregorian date, the 24-hour HH:mm:ss
                        // time and the Hijri date, so the three stay consistent.
                        DateTime dtTime = GetClientDateTime(DateTime.UtcNow);
                        requestSignatureModel.SignatureDate = dtTime;
                        requestSignatureModel.SignatureTime = dtTime.ToString("HH:mm:ss");
                        requestSignatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dtTime, ConvertOption.DateOnly);
                        // The signer is always the current user, whatever UserCode was posted.
                        requestSignatureModel.UserCode = CurrentUser.UserCode;

                        requestSignatureModel.Turn = 1;
                        response = await _apiWfService.SaveDisclaimerRequestSignature(requestSignatureModel);
                        int result = response.Response;

                    }
                    // When the service returns no message, the code falls back to SaveSuccess or
                    // SaveFailed; message is overwritten for each row, so only the last row's
                    // message survives.
                    if (response.IsSucceded)
                    {
                        message = !string.IsNullOrEmpty(response.Message)
                                ? response.Message
                                : ValidationMessageRes.SaveSuccess;
                        IsSucceded = response.IsSucceded;
                    }
                    else
                    {
                        message = !string.IsNullOrEmpty(response.Message)
                                ? response.Message
                                : ValidationMessageRes.SaveFailed;
                        IsSucceded = response.IsSucceded;
                    }

                    // These two flags record whether any row failed and whether any row succeeded,
                    // and together they pick the reply after the loop.
                    if (!IsSucceded)
                    {
                        anyException = true;
                    }
                    else
                    {
                        anySucceded = true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception is logged and counted as a failed row, and the loop carries on
                    // with the next row.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Disclaimer Request Signature Error");
                }

            }

            // A failure is reported as a failure when exactly one request was sent or no row was
            // saved. In a batch where some rows saved, failed rows are folded into a success reply
            // with a partial-error message.
            if (anyException && (lstRequestSignatureModel.Count == 1 || !anySucceded))
            {
                // The message is the last row's message, or SaveFailed if that is empty.
                return Json(new
                {
                    Succeded = false,
                    Message = string.IsNullOrEmpty(message)
                    ? ValidationMessageRes.SaveFailed
                    : message
                });
            }

            // The workflow hub is started whenever the request did not fail as a whole. This
            // includes batches where some rows failed.
            StartWorkFlowHub(RequestTypeEnum);

            // For example, if three rows are sent and one fails, the reply has Succeded true with
            // the partial-error message; if none fail, the reply has the plain success message.
            return Json(new
            {
                Succeded = true,
                Message =
                    anyException
                    ? ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows
                    : ValidationMessageRes.SaveSuccessWithSendingEmail
            });
        }

        #endregion

    }
}
