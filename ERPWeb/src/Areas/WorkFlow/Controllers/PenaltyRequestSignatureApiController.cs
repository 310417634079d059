/*
 * Serves the penalty-request signature screens by passing each action to the injected workflow API
 * service and shaping its answers into views or JSON. The constructor stamps the service's
 * integration header with the penalty request type before any action runs. Index reads the request
 * type's mandatory-comment flags, the grid read lists the current user's signatures, the GET Save
 * builds the signing form from the request details, and the POST Save signs a batch and then
 * starts the workflow hub. Two small endpoints check discount values and count penalty repeats.
 */
using BLL.Base;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PenaltyRequestSignatureApiController : WorkFlowBaseController
    {
        private readonly IApiWorkFlowService _apiWFService;
        private const Models.Base.RequestType RequestTypeEnum = Models.Base.RequestType.PenaltyRequest;
        /// <summary>
        /// Integer form of the request type, used for the header and for the request-type lookup in
        /// Index.
        /// </summary>
        private const int RequestTypeInt = (int)RequestTypeEnum;

        public PenaltyRequestSignatureApiController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // The header is set on the injected service's integration manager, so it goes with
            // later calls made through that same service instance.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)
         SecurityOperationEnum.PenaltyRequestAction_Index })]
        public async Task<ActionResult> Index(int? requestId)
        {
            var dataResponse = await _apiWFService.GetRequestType(RequestTypeInt);
            // Only a null response is handled here, by rendering the view with the failure model.
            if (dataResponse == null)
            {
                return View(ApiResponseFailure);
            }
            ApiRequestTypeModel requestTypeModel = dataResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;
            // RequestId reaches the view only when the caller supplied one.
            if (requestId != null)
            {
                ViewBag.RequestId = requestId;
            }
            return View();
        }
        //Block Of Index
        public async Task<ActionResult> PenaltyRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // The user filter is always replaced with the signed-in user's code, so any value the
            // client sent is ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            // Turns the Kendo grid's paging, sorting and filter request into the service's paging
            // request.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var dataResponse = await _apiWFService.GetPenaltyRequestSignaturesByUser(searchModel);
            var dataModel = dataResponse.Response;
            // A null result becomes an empty paging result, so the grid gets zero rows instead of
            // failing on null.
            if (dataModel == null)
            {
                dataModel = new DALTATOArchitectureBase.Paging.PagingResult<PenaltyRequestSignatureGridModel>();
            }
            return Json(this.ConvertPagingResultToDataSourceResult(dataModel), JsonRequestBehavior.AllowGet);
        }
        //End Block Of Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityOperationEnum.PenaltyRequestSignatureAcion_PenltyRequestSignature,
         (int) SecurityOperationEnum.PenaltyRequestAction_Edit })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiPenaltyRequestSignatureModel requestSignature = new ApiPenaltyRequestSignatureModel()
            {
                PenaltyRequestSignatureCode = id,
                PenaltyRequestCode = requestId,
            };
            var dataResponse = await _apiWFService.GetPenaltyRequestDetailsWithDiscountNav(requestId);
            PenaltyRequestWithDiscountCust modelCust = dataResponse.Response;
            var model = modelCust.PenaltyRequestNavigation;
            // Copies the track's ordering flag onto the request model so the view can read it
            // directly.
            model.TrackIsOrdered = model.TrackCodeNavigation.IsOrdered;
            PenaltyAmount penaltyAmount = modelCust.PenaltyAmountNavigation;
            EmployeeModel employeeInfo = modelCust.EmployeeInfo;
            var result = model.WFPenaltyRequestSignature.FirstOrDefault(p => p.PenaltyRequestSignatureCode == id);
            requestSignature.StepNumber = result.StepNumber;
            // The form model becomes the signature record in the request's signature list whose
            // code matches id.
            requestSignature = result;

            model.AmountValue = penaltyAmount.AmountValue;
            model.MessageCheckDiscount = penaltyAmount.Message;
            ViewBag.PenaltyRequest = model;
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            // Only users holding the edit-discount privilege get the monthly limit and the
            // employee's penalty-day count. Everyone else gets 0 for both.
            if (CheckAuthorization((int)SecurityOperationEnum.PenaltyRequestSignatureAcion_EditDiscount))
            {
                var maximumPenaltiesPerMonth = CommonHelper.GetConfigParameter("WFMaximumPenaltiesPerMonth");
                // The configuration value is stored as text and is parsed to an int here.
                ViewBag.MaximumPenaltiesPerMonth = Convert.ToInt32(maximumPenaltiesPerMonth.ConfigValue);
                var res = await _apiWFService.GetPenalitesDaysCountPerMonth(model.EmployeeCode, requestId);
                ViewBag.DaysCountPerMonth = res.Response;
            }
            else
            {
                ViewBag.MaximumPenaltiesPerMonth = 0;
                ViewBag.DaysCountPerMonth = 0;
            }
            ViewBag.SignatureApprovedCommentMandatory = modelCust.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = modelCust.SignatureRefusedComentMandatory;
            // Ajax calls get a partial view, which can be placed in an existing page. Other calls
            // get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(requestSignature);
            }
            else
            {
                return View(requestSignature);
            }
        }

        [HttpPost]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiPenaltyRequestSignatureModel>))]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityOperationEnum.PenaltyRequestSignatureAcion_PenltyRequestSignature
         })]
        public async Task<ActionResult> Save(List<ApiPenaltyRequestSignatureModel> lstRequestSignatureModel, bool fromSaveIndex)
        {

            // The flag collects failures across all rows. The message holds only the last row's
            // service message.
            bool anyException = false;
            string message = string.Empty;
            // One client-local timestamp is taken for the whole batch, so every row gets the same
            // signature date, time and Hijri date.
            DateTime clientTime = GetClientDateTime(System.DateTime.UtcNow);

            // If any row has Approved equal to 0, the whole batch is rejected before anything is
            // saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new ERPWeb.Model.JsonModel<bool, string>(false, ValidationMessageRes.SelectAnotherOption));
            }

            foreach (ApiPenaltyRequestSignatureModel mod in lstRequestSignatureModel)
            {
                try
                {
                    mod.SignatureDate = clientTime;
                    // Time is stored as 24-hour text, for example 14:05:09.
                    mod.SignatureTime = clientTime.ToString("HH:mm:ss");
                    mod.SignatureDateHijri = DateUtilities.ConvertDateToHijri(clientTime);
                    mod.UserCode = CurrentUser.UserCode;
                    mod.Turn = 1;
                    mod.FromSaveIndex = fromSaveIndex;
                    var dataResponse = await _apiWFService.SavePenaltyRequestSignature(mod);
                    var success = dataResponse.IsSucceded;
                    message = dataResponse.Message;
                    if (!success)
                    {
                        anyException = true;
                    }



                }
                catch (Exception ex)
                {
                    // The error is logged and the loop goes on to the next row, so one failing row
                    // does not stop the rest.
                    anyException = true;
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Penalty Request Signature Error");
                }
            }
            // Only a single-row batch reports failure. For example, if one row of three fails, the
            // response is still success, with the last message or the partial-error text.
            if (anyException && lstRequestSignatureModel.Count() == 1)
            {
                return Json(new ERPWeb.Model.JsonModel<bool, string>(false, !string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveFailed));
            }

            // The hub is started for every batch that gets this far, including multi-row batches
            // in which every row failed.
            StartWorkFlowHub(Models.Base.RequestType.PenaltyRequest);

            if (anyException)
            {
                // A non-empty last service message takes precedence over the generic text, in this
                // branch and in the next one.
                return Json(new ERPWeb.Model.JsonModel<bool, string>(true, !string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));
            }
            return Json(new ERPWeb.Model.JsonModel<bool, string>(true, !string.IsNullOrEmpty(message) ? message : ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

        [HttpPost]
        public async Task<ActionResult> CheckDiscount(decimal? DiscountByDay, decimal? DiscountByValue, byte? PenaltyCode, int? PenaltyRepeatType)
        {
            // The nullable discount inputs are passed on unchanged, and the service's status and
            // message are returned as they are.
            var dataResponse = await _apiWFService.CheckDiscount(DiscountByDay, DiscountByValue, PenaltyCode, PenaltyRepeatType);
            return Json(new ERPWeb.Model.JsonModel<bool?, string>(dataResponse.Response.status, dataResponse.Response.Message));


        }
        [HttpPost]
        public async Task<ActionResult> GetPenaltyRepeat(int PenaltyRequestCode, DateTime PenaltyDate, short PenaltyCode, int EmployeeCode)
        {
            var res = await _apiWFService.PenaltyRepeat(PenaltyRequestCode, PenaltyDate, PenaltyCode, EmployeeCode);
            var result = res.Response;

            // The success flag is always true here. The repeat count returned by the service is
            // sent as the data.
            return Json(new ERPWeb.Model.JsonModel<bool, int>(true, result));

        }
    }
}
