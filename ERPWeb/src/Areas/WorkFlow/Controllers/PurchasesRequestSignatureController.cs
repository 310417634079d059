/*
 * Lets a user sign (approve or refuse) purchases requests in the workflow through calls to the
 * workflow API service. Index reads the request-type settings and opens the page.
 * PurchasesRequest_Read fills the grid with the current user's signatures. The GET Save builds the
 * signing partial view and stores the request's detail lines in TempData.
 * PurchasesRequestDetails_Read then serves those lines to the details grid, so it must run after
 * that GET Save within the same TempData lifetime. The POST Save submits each signature separately
 * and reports how the batch went.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using BLL.Recruitment;
using ERPWeb.Helper;
using ERPWeb.Hubs;
using Kendo.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.INV;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.Personal;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATO.Integration.Interface;
using DALTATOArchitectureBase.Paging;

#endregion

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PurchasesRequestSignatureController : WorkFlowBaseController
    {
        #region Constructors

        /// <summary>
        /// The request type is fixed, and its integer form is what every API call and the
        /// integration header receive.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.PurchasesRequests;
        const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWorkFlowService;

        public PurchasesRequestSignatureController(IApiWorkFlowService apiWFService)
        {
            _apiWorkFlowService = apiWFService;
            // Sets the integration manager's header data from the request type once per controller
            // instance, before any action uses the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(Convert.ToInt32(RequestTypeInt));
        }

        #endregion

        #region Index

        /// <summary>
        /// Reads the request-type settings so the view knows whether a comment is required on
        /// refusal or approval. It returns the failure view only when the whole API response is
        /// null.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3417 })]
        public async Task <ActionResult> Index(int? requestId)
        {

            var RequestTypeApiResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (RequestTypeApiResponse == null) return View(ApiResponseFailure);
            var request = RequestTypeApiResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = request.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = request.SignatureApprovedCommentMandatory;
            // Resets the stored track-ordered flag to false on every page load.
            PurchasesRequestTrackIsOrdered = false;

            if (requestId != null) { ViewBag.RequestId = requestId; }

            return View();
        }

        public async Task <ActionResult> PurchasesRequest_Read([DataSourceRequest] DataSourceRequest request , RequestSearch searchModel)
        {
            // The user code and request type are overwritten on the server, so the grid only lists
            // the current user's signatures whatever the client sent.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);


            var ApiResponse = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            var RequestSignatureList = ApiResponse.Response;
            // A null result becomes an empty paging result, so the grid gets an empty data set
            // instead of null.
            if (RequestSignatureList == null) RequestSignatureList = new PagingResult<ApiMasterRequestsSignatureModel>();
            return Json(ConvertPagingResultToDataSourceResult(RequestSignatureList), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Save
        /// <summary>
        /// The id is the signature code and requestId the master request. Detail lines are cleared
        /// first so that a failure later in this action leaves no stale lines from an earlier
        /// request for the details grid.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3419, 3418 })]
        public async Task <ActionResult> Save(int id, int requestId)
        {
            PurchasesRequestsDetailsList = null;

            var model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);

            LookupRepository chartOfAccountRepository = new LookupRepository(ConnectionString, CurrentLanguage);

            var response = await _apiWorkFlowService.GetPurchasesRequest(model.MasterRequestCode);

            var request = response.Response;

            ChartOfCostCenterModel _ChartOfCost = chartOfAccountRepository.GetChartOfCostCentersByID(request.PurchasesRequest.CostCenterCode);

            ViewBag.CostCenterName = CurrentLanguage  == Languages.English ? _ChartOfCost.Name : _ChartOfCost.Arabic_Name;

            // When MainType is above zero, the purchase data comes from the parent request. The
            // parent navigation is then dropped, so the view sees one flattened request.
            if (request != null && request.MainType > 0)
            {
                request.PurchasesRequest = request.ParentRequestNavigation.PurchasesRequest;
                request.ParentRequestNavigation = null;
            }

            List<PurchasesRequestDetailsModel> ListPurchasesRequest = request.PurchasesRequest.PurchasesRequestDetailNavigations;

            // Each line costs two API calls, item card and unit, so the number of round trips
            // grows with the line count. A null unit code is sent as 0.
            foreach (var item in ListPurchasesRequest)
            {
                var ItemCardresponse = await _apiWorkFlowService.GetItemCard(item.ItemCardCode);
                var itemCard = ItemCardresponse.Response;
                var Unitresponse = await _apiWorkFlowService.GetItemUnit(item.ItemUnitCode??0);
                var itemUnit =  Unitresponse.Response;

                item.ItemName = CurrentLanguage == Languages.Arabic ? itemCard.Arabic_Name : itemCard.Name;
                item.UnitName = CurrentLanguage == Languages.Arabic ? itemUnit.Arabic_Name : itemUnit.Name;
                item.ItemCardCode = itemCard.ItemCardCode;


            }

            // Lines are keyed by item card code. Two lines with the same item card make
            // ToDictionary throw, and a null code throws on Value.
            PurchasesRequestsDetailsList = ListPurchasesRequest.ToDictionary(p => p.ItemCardCode.Value, p => p);
            ApiMasterRequestsSignatureModel signature = request.WfMasterRequestsSignatures
                                                            .FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // Takes the step number from the signature whose code matches id, or 0 when none
            // matches.
            model.StepNumber = signature?.StepNumber ?? 0;

            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;
            ViewBag.RequestModel = request;

            var employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // Loads the creator's employee record and photo for display. A null employee code is
            // passed as 0.
            var employeeInfo = employeeRepository.GetEmployeeInfo(request.CreatedByNavigation.EmployeeCode.GetValueOrDefault(), null);
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;


            var RequestApiResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            var requestModel = RequestApiResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = requestModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestModel.SignatureApprovedCommentMandatory;

            return PartialView(model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3419 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task <ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {

            bool anyException = false;
            bool anySaved = false;
            string workText = string.Empty;

            // Approved equal to 0 means no decision was chosen. The whole batch is rejected before
            // anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
                return Json(new KeyValuePair<bool, string>(false,
                    ValidationMessageRes.SelectAnotherOption));



            // Each signature is saved on its own, so one failure or exception does not stop the
            // remaining items.
            foreach (var item in lstRequestSignatureModel)
            {
                try
                {

                    // The signing date is taken in the client's local time, and its Hijri
                    // equivalent is stored alongside it.
                    DateTime today = GetClientDateTime(DateTime.UtcNow);

                    item.SetFactorBeforeSaveSig(today, DateUtilities.ConvertDateToHijri(today), CurrentUser.UserCode, RequestTypeInt);

                    var response = await _apiWorkFlowService.SaveSignature(item);
                    var signatureCode = response.Response;
                    if (response.IsSucceded)
                    {
                        workText = ValidationMessageRes.SaveSuccessWithSendingEmail;
                        anySaved = true;
                    }
                    else
                        anyException = true;

                }
                catch (Exception ex)
                {
                    anyException = true;

                    // The exception is logged and the loop moves on. The failure only shows up
                    // later through anyException.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERP, "Save Purchases Request Signature Error");

                    continue;
                }
            }
            // Handle Exception Occurred

            if (anyException && !anySaved)
                return Json(new KeyValuePair<bool, string>(false, ValidationMessageRes.SaveFailed));


            // Reached when at least one item saved or none failed. An empty list also gets here
            // and reports full success.
            StartWorkFlowHub((RequestType)RequestTypeInt);

            // Mixed outcome: some rows saved and some failed, so the result is success with a
            // partial-error message.
            if (anyException)
                return Json(new KeyValuePair<bool, string>(true,
                    ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows));


            // All Records saved Successful
            return Json(new KeyValuePair<bool, string>(true,
                ValidationMessageRes.SaveSuccessWithSendingEmail));
        }


        /// <summary>
        /// Reads the lines stored by the GET Save. If none are stored, an empty grid results. Peek
        /// keeps them for later paging or sorting calls.
        /// </summary>
        public ActionResult PurchasesRequestDetails_Read([DataSourceRequest] DataSourceRequest request)
        {

            

           return  Json(PurchasesRequestsDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }



        #endregion

        #region Properties

        private bool PurchasesRequestTrackIsOrdered
        {
            // Peek keeps the value across requests. A missing entry reads as false.
            get { return (bool)(TempData.Peek("PurchasesRequestTrackIsOrdered") ?? false); }
            set { TempData["PurchasesRequestTrackIsOrdered"] = value; }
        }

        private Dictionary<int, PurchasesRequestDetailsModel> PurchasesRequestsDetailsList
        {
            // A missing entry reads as a new empty dictionary, not null, so callers can enumerate
            // it directly.
            get { return (Dictionary<int, PurchasesRequestDetailsModel>)(TempData.Peek("PurchasesRequestsDetailsList") ?? new Dictionary<int, PurchasesRequestDetailsModel>()); }
            set { TempData["PurchasesRequestsDetailsList"] = value; }
        }



        #endregion
    }
}
