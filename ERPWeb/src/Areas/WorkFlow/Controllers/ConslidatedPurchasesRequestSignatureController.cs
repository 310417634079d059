/*
 * Runs the workflow signature screen for consolidated purchase requests. It lists the current
 * user's signatures in a Kendo grid, shows one request with its items in a partial view, and saves
 * approve or refuse decisions in batches. The GET Save sums the request's item lines per item card
 * and stores them in TempData, and GridConslidatedPurchasesRequestDetail_Read later reads them
 * from there, so the detail grid only has rows after that Save ran in the same session. The POST
 * Save stores each signature separately and calls StartWorkFlowHub once at least one has been
 * saved.
 */
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Microsoft.AspNet.SignalR.Hubs;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.Personal;
using Models.WorkFlow;
using Microsoft.AspNet.SignalR;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Threading.Tasks;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ConslidatedPurchasesRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Request type used for the API header, the signature search and signature saving; the int
        /// copy is what the API calls take.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ConslidatedPurchasesRequest;
        private const int RequestTypeInt = (int)RequestType.ConslidatedPurchasesRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;
        private readonly IApiInventoryService _apiInventoryService;
        /// <summary>
        /// Aggregated item rows keyed by item card code, kept in TempData between the detail view
        /// and the grid's later read requests; an empty dictionary is returned when nothing is
        /// stored.
        /// </summary>
        private Dictionary<int, PurchasesRequestDetailsModel> PurchasesRequestsDetailsList
        {
            // Peek reads without marking the entry for removal, so repeated grid reads for paging
            // or sorting keep getting the same rows.
            get => (Dictionary<int, PurchasesRequestDetailsModel>)(TempData.Peek("PurchasesRequestsDetailsList") ?? new Dictionary<int, PurchasesRequestDetailsModel>());
            set => TempData["PurchasesRequestsDetailsList"] = value;
        }

        public ConslidatedPurchasesRequestSignatureController(IApiWorkFlowService apiWFService, IApiInventoryService apiInventoryService)
        {
            _apiWorkFlowService = apiWFService;
            // Header data is set once on the integration manager, so every workflow call made
            // through this controller carries this request type.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15290 })]
        public async Task<ActionResult> Index(int? requestId)
        {
            // Only a null response is handled here; its Response is used without a check.
            WebApiResponse<ApiRequestTypeModel> requestTypeApiResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            if (requestTypeApiResponse == null)
                return View(ApiResponseFailure);

            ApiRequestTypeModel apiRequestType = requestTypeApiResponse.Response;
            ViewBag.SignatureRefusedComentMandatory = apiRequestType.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedCommentMandatory = apiRequestType.SignatureApprovedCommentMandatory;
            if (requestId != null)
                ViewBag.RequestId = requestId;
            // The ViewBag values are filled before the privilege check, and an unauthorized user
            // gets the UnAuthorized view instead.
            return CommonHelper.CheckAuthorization(15290) ? View() : View(UnAuthorized);
        }

        public async Task<ActionResult> ConslidatedPurchasesRequestSignature_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            // User and request type are overwritten on the server, so values sent by the client
            // for these fields are ignored.
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            WebApiResponse<PagingResult<ApiMasterRequestsSignatureModel>> response = await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel);
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // A missing Response becomes an empty paging result, and the grid shows no rows.
            PagingResult<ApiMasterRequestsSignatureModel> pagingResult = response.Response ?? new PagingResult<ApiMasterRequestsSignatureModel>();

            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns the partial view for one signature (id) of one request (requestId); either
        /// listed privilege grants access.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15292, 15291 })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            ApiMasterRequestsSignatureModel model = ApiMasterRequestsSignatureModel.CreateFactory(id, requestId);
            LookupRepository lookupRepository = new LookupRepository(ConnectionString, CurrentLanguage);
            WebApiResponse<ApiMasterRequestsModel> response = await _apiWorkFlowService.GetConslidatedPurchasesRequest(model.MasterRequestCode);
            ApiMasterRequestsModel request = response.Response;

            // For a request with MainType above zero, the BackToWorkRequest flag is taken from the
            // parent request, and the parent object is then dropped from the model placed in
            // ViewBag.
            if (request != null && request.MainType > 0)
            {
                request.BackToWorkRequest = request.ParentRequestNavigation.BackToWorkRequest;
                request.ParentRequestNavigation = null;
            }

            // Only item, unit and quantity are copied from each consolidated line; names are added
            // later per item card.
            List<PurchasesRequestDetailsModel> convertedToPurDetails = request.ConslidatedPurchasesRequest.ConslidatedPurchasesRequestDetailNavigations.Select(x => new PurchasesRequestDetailsModel
            {
                ItemCardCode = x.ItemCardCode, 
                ItemUnitCode = x.ItemUnitCode,
                Quantity = x.Quantity,
            }).ToList();

            // Distinct codes, so each item card is fetched once, however many lines use it.
            List<int?> ItemCardCodesList = convertedToPurDetails.Select(x => x.ItemCardCode).Distinct().ToList();

            WebApiResponse<IList<ItemCardModel>> itemCardsResponse = await _apiInventoryService.GetItemCardsByCodesList(ItemCardCodesList);
            List<ItemCardModel> itemCardsList = itemCardsResponse.Response.ToList();
           
            // Fills the TempData rows that the detail grid read will return.
            FillConslidatedPurchasesRequestItemList(convertedToPurDetails, itemCardsList);

            var masterRequestSignature = request.WfMasterRequestsSignatures.FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // StepNumber falls back to 0 when the signature id is not among the request's
            // signatures.
            model.StepNumber = masterRequestSignature?.StepNumber ?? 0;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            ViewBag.RequestModel = request;
            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // The creator is stored as a user id, so it is first mapped to an employee code and
            // then to the employee.
            EmployeeModel employeeInfo = employeeRepository.GetEmployeeName(employeeRepository.GetEmployeeCodeByUserId(request.CreatedBy));
            employeeInfo.UserImage = await GetEmployeeImage(employeeInfo.EmployeeCode);
            ViewBag.EmployeeModel = employeeInfo;

            // The request type is fetched again to pass the comment-mandatory flags to the partial
            // view.
            var requestTypeApiResponse = await _apiWorkFlowService.GetRequestType(RequestTypeInt);
            ViewBag.SignatureApprovedCommentMandatory = requestTypeApiResponse.Response.SignatureApprovedCommentMandatory;
            ViewBag.SignatureRefusedComentMandatory = requestTypeApiResponse.Response.SignatureRefusedComentMandatory;

            return PartialView(model);
        }


        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 15292 })]
        [JsonFilter(Param = "lstRequestSignatureModel", JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            bool anyException = false;
            bool anySaved = false;

            EmployeeRepository employeeRepository = new EmployeeRepository(ConnectionString, CurrentLanguage);
            Boolean status = false;
            string message = string.Empty;

            // If any entry has Approved equal to 0, the whole batch is rejected before any
            // signature is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { status = false, message = ValidationMessageRes.SelectAnotherOption });
            }
            foreach (ApiMasterRequestsSignatureModel requestSignatureModel in lstRequestSignatureModel)
            {
                try
                {
                    // Client time is taken per signature and stamped with its Hijri date and the
                    // current user before saving.
                    var ciDateTimeNow = GetClientDateTime(DateTime.UtcNow);
                    requestSignatureModel.SetFactorBeforeSaveSig(ciDateTimeNow, DateUtilities.ConvertDateToHijri(ciDateTimeNow, 0), CurrentUser.UserCode, RequestTypeInt);

                    WebApiResponse<int> response = await _apiWorkFlowService.SaveSignature(requestSignatureModel);
                    int id = response.Response;
                    // status keeps only the last signature's result; anySaved stays true once any
                    // save succeeds.
                    status = response.IsSucceded;
                    anySaved |= status;
                    if (status)
                        message = ValidationMessageRes.SaveSuccessWithSendingEmail;
                    else
                        anyException = true;
                }
                catch (Exception ex)
                {
                    anyException = true;
                    // The error is logged and the loop goes on with the next signature.
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.BLL, "Save  Conslidated Purchases RequestSignature Error");
                }
            }


            // A batch in which no signature saved is reported as a plain failure, and no hub
            // notification is sent.
            if (anyException && !anySaved)
                return Json(new { status = false, message = ValidationMessageRes.SaveFailed });

            // Reached only when at least one signature was saved.
            StartWorkFlowHub(RequestTypeEnum);

            // Partial success: some saved, others failed or threw, reported as success with a
            // mixed message.
            if (anyException)
                return Json(new { status = true, message = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });

            // Reached only when every save succeeded, so status is true here.
            return Json(new { status, message });
        }

        /// <summary>
        /// Builds one row per item card, giving the request's total quantity in the item's default
        /// unit. Each line's quantity is multiplied by the factor of the unit it uses. Example: an
        /// item with units box (factor 12) and piece (factor 1, default), and lines of 2 boxes and
        /// 5 pieces, gives 2×12 + 5×1 = 29 pieces.
        /// </summary>
        private void FillConslidatedPurchasesRequestItemList(List<PurchasesRequestDetailsModel> purchasesRequestsDetailsList, List<ItemCardModel> itemCardsList)
        {
            // Clears the stored rows before rebuilding them.
            PurchasesRequestsDetailsList = null;
            List<PurchasesRequestDetailsModel> purchasesRequestsDetailsFinalList = new List<PurchasesRequestDetailsModel>();

            itemCardsList.ForEach(item =>
            {
                List<PurchasesRequestDetailsModel> newRows = new List<PurchasesRequestDetailsModel>();

                // Loop through each unit and calculate factors
                item.ItemCardUnit.ForEach(u =>
                {
                    // Only lines whose unit belongs to this item card are counted; a line with any
                    // other unit adds nothing.
                    newRows.AddRange(purchasesRequestsDetailsList
                                .Where(d => d.ItemCardCode == item.ItemCardCode && d.ItemUnitCode == u.ItemUnitCode)
                                .Select(d => new PurchasesRequestDetailsModel
                                {
                                    ItemCardCode = item.ItemCardCode.GetValueOrDefault(),
                                    ItemUnitCode = d.ItemUnitCode.GetValueOrDefault(),
                                    Quantity = d.Quantity * (decimal)u.Factor, // Apply factor to quantity
                                }));
                });

                // A row is added for every fetched item card, so an item whose lines all use other
                // units shows quantity 0.
                purchasesRequestsDetailsFinalList.Add(new PurchasesRequestDetailsModel
                {
                    ItemCardCode = item.ItemCardCode.GetValueOrDefault(),
                    ItemUnitCode = item.ItemCardUnit.FirstOrDefault(u => u.IsDefault).ItemUnitCode,
                    ItemName = ViewBag.IsRTL ? item.Arabic_Name : item.Name,
                    UnitName = ViewBag.IsRTL
                        ? item.ItemCardUnit.FirstOrDefault(x => x.IsDefault).ItemUnit.Arabic_Name
                        : item.ItemCardUnit.FirstOrDefault(x => x.IsDefault).ItemUnit.Name,
                    Quantity = newRows.Sum(r => r.Quantity) // Sum all quantities with applied factor
                });
            });

            // Keyed by item card code, which the grid read then flattens back to a list.
            PurchasesRequestsDetailsList = purchasesRequestsDetailsFinalList.ToDictionary(p => p.ItemCardCode.GetValueOrDefault(), p => p);
        }


        /// <summary>
        /// Kendo applies the grid's paging, sorting and filtering in memory to the stored rows,
        /// which are empty when nothing was stored for this session.
        /// </summary>
        public ActionResult GridConslidatedPurchasesRequestDetail_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(PurchasesRequestsDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
    }
}
