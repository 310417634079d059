/*
 * Serves the purchase-request screens of the workflow area: a paged grid of the current user's
 * requests, a create/edit partial, and delete, cancel, details and signature views, all backed by
 * the injected workflow API service. The lines of the request being edited live in TempData as a
 * dictionary keyed by item card code. The edit form's GET clears that dictionary and, for an
 * existing request, refills it from the stored lines. The add and remove actions then change it,
 * and the Kendo grid reads it back. Successful add, delete and cancel calls notify the workflow
 * hub, and the remaining actions feed item, unit, cost-center and consolidation dropdowns.
 */
using BLL.Base;
using BLL.Common;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using DALTATO.Integration.WorkFlow.Interface;
using Models.WorkFlow.ApiDto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Controllers;
using System.Threading.Tasks;
using DALTATO.Integration.Dto;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using Models.Personal;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class PurchasesRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// The enum form goes to StartWorkFlowHub and location tracking; the int form goes to
        /// header data, search filters and RequestTypeCode.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.PurchasesRequest;
        const int RequestTypeInt = (int)RequestType.PurchasesRequest;

        readonly IApiWorkFlowService _apiWFService;
        #region Control methods
        public PurchasesRequestController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
            // Sets header data for the purchase-request type on the service's integration manager
            // in the constructor, so it is in place before any action calls the API.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        /// <summary>
        /// Peek reads without marking the entry for removal, so the list survives past the next
        /// request. When nothing is stored, the getter hands back a new empty dictionary that is
        /// not saved until the setter runs. When a dictionary is stored, the same instance is
        /// returned, so in-place changes reach it without the setter.
        /// </summary>
        private Dictionary<int, PurchasesRequestDetailsModel> PurchasesRequestsDetailsList
        {
            get { return (Dictionary<int, PurchasesRequestDetailsModel>)TempData.Peek("PurchasesRequestsDetailsList") ?? new Dictionary<int, PurchasesRequestDetailsModel>(); }
            set { TempData["PurchasesRequestsDetailsList"] = value; }
        }

        #endregion Control methods

        #region Action Methods

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3410 })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// User and request type are overwritten from the server side, so whatever the client
        /// sends, the search is limited to this user's purchase requests. A null API response
        /// becomes an empty paged result, and the grid shows no rows.
        /// </summary>
        public async Task<ActionResult> PurchasesRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var WebApiResponse = await _apiWFService.GetSearchPurchasesRequest(searchModel);
            var masterRequestResult = WebApiResponse.Response ?? new DALTATOArchitectureBase.Paging.PagingResult<PurchasesRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(masterRequestResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the form. Editing loads the request, resolves item and unit names for its lines
        /// into TempData, and stamps the modifier. It flags CantEdit when the request has any
        /// approval, is not a Create request, or was created by another user. Creating builds a
        /// fresh model with location data and sets the shipment date to the client's current date.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3411, 3412 })]

        public async Task<ActionResult> Save(int? id)
        {
            PurchasesRequestsDetailsList = null;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            if (id.HasValue)
            {
                model = (await _apiWFService.GetPurchasesRequest(id.Value)).Response;
                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, Helper.DateUtilities.ConvertDateToHijri(clientDateTime), CurrentLanguage);

                await FillPurchasesRequestDetailsItemList(model.PurchasesRequest.PurchasesRequestDetailNavigations);

                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = Helper.DateUtilities.ConvertDateToHijri(clientDateTime);
                if (model.HaveAnyApproval || (model.MainType != ChangeRequestType.Create) || model.CreatedBy != CurrentUser.UserCode)
                    model.CantEdit = true;
            }
            else
            {
                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode, clientDateTime, Helper.DateUtilities.ConvertDateToHijri(clientDateTime));
                await UserRequestTrackLocationData(_apiWFService, model, RequestTypeEnum);
                model.PurchasesRequest = new PurchasesRequestModel() { ShipmentDate = clientDateTime };
            }

            return PartialView(model);
        }

        /// <summary>
        /// Repeats the CantEdit checks against the stored copy, because the flag set by the GET
        /// only affects the view. A request code that no longer resolves is rejected too.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3414 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (model.MasterRequestCode.HasValue)
            {
                var storedRequest = (await _apiWFService.GetPurchasesRequest(model.MasterRequestCode.Value)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval || (storedRequest.MainType != ChangeRequestType.Create) || storedRequest.CreatedBy != CurrentUser.UserCode)
                    return Json(new { IsSucceeded = false, Message = WFCommonRes.MsgCantEditRequestHaveAction });
            }
            string messageSave = string.Empty;

            bool isAdd = !model.MasterRequestCode.HasValue;

            model.RequestTypeCode = RequestTypeInt;
            // When editing, each posted line gets the master request code so the lines stay tied
            // to the existing request.
            if (!isAdd)
                model.PurchasesRequest.PurchasesRequestDetailNavigations.ForEach(p => p.PurchasesRequestCode = model.MasterRequestCode.Value);

            #region Location Data
            // Location will equal current user location 
            model.LocationCode = CurrentUser.LocationCode;

            #endregion Location Data

            // The presence of MasterRequestCode decides between edit and add, and this matches
            // isAdd computed above.
            var response = model.MasterRequestCode.HasValue
        ? await _apiWFService.EditPurchasesRequest(model, model.MasterRequestCode)
        : await _apiWFService.AddPurchasesRequest(model);

            bool isSucceeded = response.IsSucceded;

            if (!isSucceeded)
            {
                return Json(new { IsSucceeded = false, Message = response.Message });
            }

            messageSave = ValidationMessageRes.SaveSuccessWithSendingEmail;

            // The hub is notified only for new requests; successful edits return the same message
            // without it.
            if (isAdd)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { IsSucceeded = isSucceeded, Message = messageSave });
        }
        /// <summary>
        /// For each line, it clears the back-navigation, fetches the item card and unit, and sets
        /// names in the current language. A missing unit code is looked up as 0. The dictionary key
        /// is ItemCardCode.Value, so a line with a null item code makes the dictionary build throw.
        /// Two lines for the same item also throw, for example two lines with item 7.
        /// </summary>
        private async Task FillPurchasesRequestDetailsItemList(List<PurchasesRequestDetailsModel> list)
        {
            PurchasesRequestsDetailsList = null;
            foreach (var item in list)
            {
                item.PurchasesRequestCodeNavigation = null;
                var ItemCardResponse = await _apiWFService.GetItemCard((item.ItemCardCode));
                var itemCard = ItemCardResponse.Response;
                var ItemUnitResponse = await _apiWFService.GetItemUnit(item.ItemUnitCode.GetValueOrDefault());
                var unitName = ItemUnitResponse.Response;

                item.ItemName = CurrentLanguage == Languages.Arabic ? itemCard.Arabic_Name : itemCard.Name;

                item.UnitName = CurrentLanguage == Languages.Arabic ? unitName.Arabic_Name : unitName.Name;
                item.ItemCardCode = itemCard.ItemCardCode;
            }

            PurchasesRequestsDetailsList = list.ToDictionary(p => p.ItemCardCode.Value, p => p);
        }

        /// <summary>
        /// An unsuccessful API result gives DeleteFailed, and a thrown exception is logged and
        /// gives GeneralError. The hub is notified only on success.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 3413 })]

        public async Task<ActionResult> Delete(int id)
        {
            bool isSucceeded;
            string messageDelete;
            try
            {
                var response = await _apiWFService.RemovePurchasesRequest(id);

                if (response.IsSucceded)
                {
                    isSucceeded = true;
                    messageDelete = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    isSucceeded = false;
                    messageDelete = ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                isSucceeded = false;
                messageDelete = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Purchases Request Error");
            }

            if (isSucceeded)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { IsSucceeded = isSucceeded, Message = messageDelete });
        }

        /// <summary>
        /// Builds a dedicated cancel model from the id, the user and the client time, and sends
        /// only that to CancelRequest. When the API reports failure without throwing, the message
        /// stays empty.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs =new []{ 3415})]
        public async Task<ActionResult> Cancel(int id)
        {
            bool isSucceeded = false;
            string message = string.Empty;
            DateTime clientDateTime = GetClientDateTime(DateTime.UtcNow);
            try
            {
                var request =  (await _apiWFService.GetPurchasesRequestWithOutSigById(id)).Response;
                var model = new ApiMasterRequestsModel();
                model.CreateFactoryForCancelRequest(id
                    , CurrentUser.UserCode, clientDateTime, Helper.DateUtilities.ConvertDateToHijri(clientDateTime));
                var cancelRequest = await _apiWFService.CancelRequest(model);
                if (cancelRequest.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    isSucceeded = cancelRequest.IsSucceded;
                }
                else
                {
                    isSucceeded = false;
                }
            }
            catch (Exception ex)
            {
                isSucceeded = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Cancel Purchases Request Error");
            }
            if (isSucceeded)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }
            return Json(new { IsSucceeded = isSucceeded, Message = message });
        }


        /// <summary>
        /// Line names are resolved from the loaded request's own lines first. For a change request
        /// (not Create), the view then shows the parent's purchase request, and the parent
        /// navigation is cleared.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var model = (await _apiWFService.GetPurchasesRequestDetails(id)).Response;
            await FillPurchasesRequestDetailsItemList(model.PurchasesRequest.PurchasesRequestDetailNavigations);
            if (model != null && model.MainType != ChangeRequestType.Create)
            {
                model.PurchasesRequest = model.ParentRequestNavigation.PurchasesRequest;
                model.ParentRequestNavigation = null;
            }
            return PartialView(model);
        }

        /// <summary>
        /// Renders the shared signatures partial with whatever the API returns for this master
        /// request.
        /// </summary>
        public async Task<ActionResult> RequestSignaturesStatus(int id)
        {
            var response = await _apiWFService.GetMasterRequestsSignatures(id);
            var model = response.Response;

            return PartialView("_RequestSignaturesStatus", model);
        }

        /// <summary>
        /// An item already in the list only has its quantity increased, and the unitCode passed in
        /// is ignored. For example, item 5 added with qty 2 and then again with qty 3 gives one
        /// line with qty 5 and the first unit.
        /// </summary>
        public async Task<JsonResult> AddPurchasesRequestDetails(int itemCode, decimal qty, int unitCode)
        {
            if (PurchasesRequestsDetailsList.ContainsKey(itemCode))
            {
                PurchasesRequestsDetailsList[itemCode].Quantity += qty;
                return Json(true, JsonRequestBehavior.AllowGet);
            }

            var itemCardResponse = await _apiWFService.GetItemCard(itemCode);
            var item = itemCardResponse.Response;

            var itemUnitResponse = await _apiWFService.GetItemUnitByCard(itemCode);
            var unit = itemUnitResponse.Response;

            // Picks the unit matching unitCode from the item's unit list. Item and unit names
            // follow ViewBag.IsRTL rather than CurrentLanguage.
            var unitItem = unit.FirstOrDefault(p=>p.ItemUnitCode == unitCode);

            var detailsList = PurchasesRequestsDetailsList;
            detailsList.Add(itemCode, new PurchasesRequestDetailsModel()
            { ItemCardCode = item.ItemCardCode
                , ItemName = ViewBag.IsRTL ? item.Arabic_Name : item.Name
                , UnitName = ViewBag.IsRTL ? unitItem.Arabic_Name : unitItem.Name
                , Quantity = qty
                , ItemUnitCode = unitCode
            });
            // Written back through the setter so that a dictionary the getter created fresh, when
            // none was stored, is actually saved to TempData.
            PurchasesRequestsDetailsList = detailsList;

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Removes the line in place on the stored dictionary. An item code that is not present is
        /// ignored, and the call still returns true.
        /// </summary>
        public JsonResult RemovePurchasesRequestDetails(int itemCode)
        {
            if (PurchasesRequestsDetailsList.ContainsKey(itemCode))
                PurchasesRequestsDetailsList.Remove(itemCode);

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Kendo applies the grid's paging, sorting and filtering in memory over the TempData
        /// lines.
        /// </summary>
        public ActionResult PurchasesRequestDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(PurchasesRequestsDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The browser may reuse this response for 60 seconds. Cost centers come from a local
        /// LookupRepository on the connection string, not from the workflow API.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetChartOfCostCenters()
        {
            List<ChartOfCostCenterModel> chartOfCostCenters = new LookupRepository(ConnectionString, CurrentLanguage).GetChartOfCostCenters();
            return Json(chartOfCostCenters, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// A null itemCode is sent as 0. An API failure is turned into the inventory failure
        /// response with the API's message and status code.
        /// </summary>
        public async Task<ActionResult> GetUnits(int? itemCode = null)
        {
            #region External api
            var response = await _apiWFService.GetItemUnitByCard(itemCode.GetValueOrDefault());
            if (!response.IsSucceded)
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            List<ItemUnitModel> list = new List<ItemUnitModel>();
            if (response.Response.Count > 0)
                return Json(response.Response, JsonRequestBehavior.AllowGet);
            else
                return Json(list, JsonRequestBehavior.AllowGet);

            #endregion
        }


        /// <summary>
        /// Also cached on the client for 60 seconds. DefaultItemUnitCode is taken from the unit
        /// flagged IsDefault, so the client can preselect a unit after an item is chosen.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetItems()
        {
            #region External api
            var response = await _apiWFService.GetItemCard();
            if (!response.IsSucceded)
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            //The Name is Serail + space + name bacause the serial is primary key
            var list = response.Response.Select(s => new ItemCardModel
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                DefaultItemUnitCode = s.ItemCardUnit.FirstOrDefault(p => p.IsDefault).ItemUnitCode,
            }
            ).ToList();


            return Json(list, JsonRequestBehavior.AllowGet);

            #endregion
        }

        /// <summary>
        /// The code is passed through as given, null included. DisplayForList is filled with the
        /// master request number to give each entry its list text.
        /// </summary>
        public async Task<ActionResult> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            #region External api
            var response = await _apiWFService.GetNotConslidatedPurchasesRequests(conslidatedPurchasesRequestCode);
            if (!response.IsSucceded)
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            var list = response.Response.ToList();
            list.ForEach(x =>
            {
                x.DisplayForList = x.MasterRequestCodeNavigation.MasterRequestNo.ToString();
            });

            return Json(list, JsonRequestBehavior.AllowGet);

            #endregion
        }

        #endregion Action Methods
    }
}
