/*
 * Runs the store request screens of the workflow area: listing, creating, editing, deleting,
 * cancelling and closing store transaction requests, plus receiving the store transactions raised
 * against them. Almost every action calls the injected workflow API service and wraps its results
 * as views, Kendo grid data or `ResultMessage` JSON. While a request is edited, its item lines are
 * held in a TempData dictionary keyed by item code. `Save(int?)`, `Details` and
 * `FillStoreRequestDetailsList` fill that dictionary; the add, remove and read detail actions
 * change or list it; the posted `Save` checks it for quantities. The receive screen needs
 * `SetSessionVariable` to run first, because it reads the chosen request code from Session.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.INV;
using Models.Recruitment;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Unity.Interception.Utilities;
using static BLL.Base.LogInterface;
using WF = Models.WorkFlow.Resources;
using ERP = Models.ERP;
using Resources = Models.Base.Resources;
using CommonFunctionRepository = BLL.WorkFlow.CommonRepository;
using MainRequestsType = ERPWeb.Helper.MainType;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Controller for a single request type. Each API call sends that type as header data, and the
    /// receive actions share state through Session.
    /// </summary>
    public class StoreRequestController : WorkFlowBaseController
    {
        /// <summary>
        /// Shared workflow API client. Its integration header is set once, in the constructor.
        /// </summary>
        readonly IApiWorkFlowService _apiWorkFlowService;
        /// <summary>
        /// Fixed request type. It is passed to the API as the int below and to `StartWorkFlowHub`
        /// after changes.
        /// </summary>
        const RequestType RequestTypeEnum = RequestType.StoreRequest;
        const int RequestTypeInt = (int)RequestTypeEnum;

        /// <summary>
        /// Item lines of the request being edited, keyed by item code, so each item has at most one
        /// line. `Peek` reads TempData without marking the entry for removal, so the lines survive
        /// across the grid's AJAX calls. When nothing is stored, the getter returns a new empty
        /// dictionary that is not saved back. Only a later assignment through the setter stores it.
        /// Assigning null clears the list.
        /// </summary>
        Dictionary<int, StoreTransactionRequestsDetailsModel> StoreRequestDetailsList
        {
            get => (Dictionary<int, StoreTransactionRequestsDetailsModel>)TempData.Peek(nameof(StoreRequestDetailsList)) ?? new Dictionary<int, StoreTransactionRequestsDetailsModel>();
            set => TempData[nameof(StoreRequestDetailsList)] = value;
        }

        public StoreRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Stamps this controller's request type on the integration manager's header data,
            // before any action uses the service.
            _apiWorkFlowService._integrationManager.HeaderData = DALTATO.Integration.Dto.HeaderData.CreateHeaderData(RequestTypeInt);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3547 })]
        [Audit]
        public async Task<ActionResult> Index()
        {
            // Print report settings for this request type. The view reads them from ViewBag.
            var requestRepoTypePrintResponse = await _apiWorkFlowService.GetRequestTypeRepoPrint(RequestTypeInt);
            ViewBag.RequestTypeRepoPrint = requestRepoTypePrintResponse.Response;
            var storeModelResponse = await _apiWorkFlowService.GetStore();

            // A null response object ends the action with the failure view. A response whose
            // payload is null gives an empty store list instead.
            if (storeModelResponse == null)
                return View(ApiResponseFailure);

            var storeModelList = new List<Models.ERP.INV.StoreModel>();

            if(storeModelResponse.Response != null)
            {
                // Top-level stores (ParentId 0) are dropped, and each child is shown as "parent -
                // child". Example: a store "Shelf A" whose parent is "Main" becomes "Main - Shelf
                // A". If no parent is found, the null name concatenates as empty, giving " - Shelf
                // A".
                storeModelList = storeModelResponse.Response
                       .Where(p => p.ParentId != 0)
                       .Select(store => new Models.ERP.INV.StoreModel
                       {
                           StoreCode = store.StoreCode,
                           Name = storeModelResponse.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Name).FirstOrDefault() + " - " + store.Name,
                           Arabic_Name = storeModelResponse.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Arabic_Name).FirstOrDefault() + " - " + store.Arabic_Name
                       }).ToList();
            }

            ViewBag.StoreReqest = storeModelList;
            
            return View();
        }

        /// <summary>
        /// Grid read for the request list. The search is forced to the current user, this request
        /// type and the stores the user may access. Whatever the client sent for those fields is
        /// overwritten.
        /// </summary>
        public async Task<ActionResult> StoreRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            // A missing main type becomes 0.
            searchModel.SrchMainType = searchModel.SrchMainType.GetValueOrDefault();
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // Clears any item lines left in TempData from an earlier edit, so the next Save dialog
            // starts clean.
            StoreRequestDetailsList = null;

            var GetStoreIdzResponse = await _apiWorkFlowService.GetStoreIdz(CurrentUser.UserCode);
            searchModel.SrchStoreIdz = GetStoreIdzResponse.Response;

            var storeResponse = await _apiWorkFlowService.GetStore();
            var searchResponse = await _apiWorkFlowService.GetStoreTransactionRequestSearch(searchModel);
            var pagingResult = searchResponse.Response;
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Puts the item lines of a loaded request into TempData, with item and unit names in the
        /// current language. Each line costs two API calls, one for the item card and one for the
        /// unit.
        /// </summary>
        private async Task FillStoreRequestDetailsList(List<StoreTransactionRequestsDetailsModel> list)
        {
            StoreRequestDetailsList = null;
            foreach (var item in list)
            {
                // Detaches each line from its parent request before the line is kept in TempData.
                item.WF_StoreTransactionRequests = null;
                var itemCardResponse = await _apiWorkFlowService.GetItemCard(item.ItemCode);
                var itemCard = itemCardResponse.Response;
                // A line without a unit code is looked up with unit code 0.
                var UnitResponse = await _apiWorkFlowService.GetItemUnit(item.ItemUnitCode.GetValueOrDefault());
                var Unit = UnitResponse.Response;
                item.ItemName = CurrentLanguage == Languages.Arabic ? itemCard.Arabic_Name : itemCard.Name;
                item.UnitName = CurrentLanguage == Languages.Arabic ? Unit.Arabic_Name : Unit.Name;
            }

            // Keyed by item code. If two lines share an item code, `ToDictionary` throws an
            // ArgumentException.
            StoreRequestDetailsList = list.ToDictionary(p => p.ItemCode, p => p);
        }

        /// <summary>
        /// Opens the add or edit dialog. With an id, it loads the request and its lines and marks
        /// it read-only when needed. Without an id, it builds a new main request and picks an
        /// approval track.
        /// </summary>
        public async Task<ActionResult> Save(int? id)
        {
            // Resets the lines first. A new request then starts empty, and an edit reloads its
            // lines below.
            StoreRequestDetailsList = null;

            // Add privilege when creating, edit privilege when an id is given.
            if (!CommonHelper.CheckAuthorization(id == null ? (int)SecurityPrivileges.Add : (int)SecurityPrivileges.Edit))
                return View(UnAuthorized);

            // All timestamps use the client's local time, with a Hijri copy made from the same
            // value.
            DateTime now = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;

            if (id != null)
            {
                var response = await _apiWorkFlowService.GetStoreTransactionRequestById(id.Value);
                model = response.Response;

                await FillStoreRequestDetailsList(model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation);


                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = now;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(now);

                var requestDetailsResponse = await _apiWorkFlowService.GetStoreTransactionRequestDetails(id.Value);
                var detailsResponse = requestDetailsResponse.Response;
                // Editing is blocked when the request has any approval, is not a main request
                // (MainType not 0), or was created by someone else. The posted Save repeats the
                // same test.
                if (detailsResponse.HaveAnyApproval || (int)detailsResponse.MainType != 0 || detailsResponse.CreatedBy != CurrentUser.UserCode)
                    model.CantEdit = true;
            }
            else
            {
                model = new ApiMasterRequestsModel()
                {
                    MainType = ((byte)MainRequestsType.MainRequest),
                    DepartmentApproval = (byte)DepartmentRequestType.NotDepartmentRequest,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = now,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(now),
                    RequestDate = now,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(now),
                };

                // Users with no employee code get the new request without a track.
                if (CurrentUser.EmployeeCode == null)
                    return PartialView(model);

                // The "StoreRequestTrackByUser" config value picks the track source. When true,
                // the track comes from the user and their location. Otherwise it comes from the
                // employee's track for this request type. If nothing is found, the track fields
                // stay empty.
                if (Convert.ToBoolean(CommonHelper.GetConfigParameter("StoreRequestTrackByUser").ConfigValue))
                {
                    var trackResponse = await _apiWorkFlowService.GetUserRequestTrackByLocationCode(CurrentUser.UserCode, CurrentUser.LocationCode, (int)RequestTypeEnum);
                    if (trackResponse.Response != null)
                    {
                        model.TrackName = trackResponse.Response.TrackName;
                        model.TrackCode = trackResponse.Response.TrackId.GetValueOrDefault();
                    }
                }
                else
                {
                    var trackResponse = await _apiWorkFlowService.GetEmployeeTrack((int)CurrentUser.EmployeeCode, (int)RequestTypeEnum, false);
                    if (trackResponse.Response != null)
                    {
                        model.TrackName = trackResponse.Response.TrackName;
                        model.TrackCode = trackResponse.Response.TrackId.GetValueOrDefault();
                    }
                }
            }

            return PartialView(model);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 3551 })]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            // For an existing request, this repeats the lock test from the GET action, so a stale
            // dialog can't save over a request that has since been approved or taken over.
            if (model.MasterRequestCode != null)
            {
                var requestDetailsResponse = await _apiWorkFlowService.GetStoreTransactionRequestDetails(model.MasterRequestCode.Value);

                var details = requestDetailsResponse.Response;

                if (details.HaveAnyApproval || (int)details.MainType != 0 || details.CreatedBy != CurrentUser.UserCode)
                    return Json(new ResultMessage<bool, string>(false, WF.WFCommonRes.MsgCantEditRequestHaveAction));
            }

            // Set from the user's privilege on the server, so the posted value is always replaced.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization((int)SecurityPrivileges.ProvideWorkflowAtAnyTime);

            if (!ModelState.IsValid)
                return Json(new ResultMessage<bool, string>(false, GetModelError()));

            // The check runs on the TempData lines, not on the posted model. Any line with
            // quantity 0 or below rejects the whole save.
            if (StoreRequestDetailsList.Select(p => p.Value).Any(p => p.Quantity <= 0))
                return Json(new ResultMessage<bool, string>(false, WF.PurchasesRequestRes.MsgNotAllowedToAddItemsWithMinusQuantity));

            bool isAdd = model.MasterRequestCode == null;

            // Copies the request code onto every posted line when editing.
            if (!isAdd)
                model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation.ForEach(p => p.MasterRequestCode = model.MasterRequestCode.Value);

            var getTrackByIdResponse = await _apiWorkFlowService.GetTrackById(model.TrackCode);
           var trackResponse = getTrackByIdResponse.Response;
            // When the chosen track has a step with user type 22, the source store must have at
            // least one user linked to it. Otherwise the save is refused.
            if (trackResponse.WfTrackDetails.Any(p => p.UserTypeId == 22))
            {
                var userList = await _apiWorkFlowService.GetStoreUserIdz(model.StoreTransactionRequestNavigations.FromStoreCode.GetValueOrDefault());
                if (userList.Response.Count == 0)
                {
                    return Json(new ResultMessage<bool, string>(false, WF.PurchasesRequestRes.FromStoreCodeShouldBeHaveUserPrivilage));
                }
            }
            // `SaveStoreRequest` reports both API failure and exceptions as false, so both give
            // the same "save failed" message.
            if (! await  SaveStoreRequest(model))
                return Json(new ResultMessage<bool, string>(false, Resources.ValidationMessageRes.SaveFailed));

            
            if (isAdd)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new ResultMessage<bool, string>(true, Resources.ValidationMessageRes.SaveSuccessWithSendingEmail));
        }

        /// <summary>
        /// Returns the user ids linked to a store as a new list. It throws if the API payload is
        /// null.
        /// </summary>
        private async Task<List<int>> GetStoreUserIdz(int fromStoreCode)
        {
            List<int> userIdz = new List<int>();
            var response = await _apiWorkFlowService.GetStoreUserIdz(fromStoreCode);
            userIdz.AddRange(response.Response);
            return userIdz;
        }

        /// <summary>
        /// Calls the add or edit API, depending on whether the model has a request code. It returns
        /// true only when the API reports success. Exceptions are logged and turned into false.
        /// </summary>
        private async Task<bool> SaveStoreRequest(ApiMasterRequestsModel model)
        {
            try
            {
                WebApiResponse<int> response = new WebApiResponse<int>();
                model.RequestTypeCode = RequestTypeInt;
                // Copies the master code onto the navigation object, which gets 0 when adding.
                model.StoreTransactionRequestNavigations.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();

                if (model.MasterRequestCode != null)
                {
                    response = await _apiWorkFlowService.EditStoreTransactionRequest(model);
                }
                else
                {
                    response = await _apiWorkFlowService.AddStoreTransactionRequest(model);
                }



                if (response.IsSucceded)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Store Request Error");
                return false;
            }
        }


        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;

            try
            {
                var response = await _apiWorkFlowService.GetStoreTransactionRequestDetails(id);
                var details = response.Response;
                // This refusal returns before the hub notification at the end.
                if (details.HaveAnyApproval || details.CreatedBy != CurrentUser.UserCode)
                    return Json(new ResultMessage<bool, string>(false, WF.WFCommonRes.MsgCantDeleteRequestHaveAction));
                var DeleteResponse = await _apiWorkFlowService.DeleteStoreTransactionRequest(id);
                if (DeleteResponse.IsSucceded)
                {
                    status = true;
                    message = Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    status = false;
                    message = Resources.ValidationMessageRes.DeleteFailed;
                }
            }
            catch (Exception ex)
            {
                status = false;
                // Exceptions from the lookup or the delete call give the general error and are
                // logged.
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Delete Store Request Error");
            }

            StartWorkFlowHub((RequestType)RequestTypeInt);
            return Json(new ResultMessage<bool, string>(status, message));
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.Cancel })]
        public async Task<ActionResult> Cancel(int id)
        {
            // Stays false with an empty message when the API reports failure without throwing.
            bool status = false;
            string message = string.Empty;

            try
            {
                var reseponse = await _apiWorkFlowService.GetStoreTransactionRequestWithOutSigById(id);
                var requestModel = reseponse.Response;
                var response = await _apiWorkFlowService.CancelRequest(requestModel);
                if (response.IsSucceded)
                {
                    message = WF.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Cancel Store Request Error");
            }

            // The workflow hub is notified only after a successful cancel.
            if (status)
                StartWorkFlowHub((RequestType)RequestTypeInt);

            return Json(new ResultMessage<bool, string>(status, message));
        }

        /// <summary>
        /// Shows the request's signature history in a partial view.
        /// </summary>
        public async Task<ActionResult> StoreRequestSignatures(int id)
        {
            List<MasterRequestsSignatureModel> list = new List<MasterRequestsSignatureModel>();
            var response = await _apiWorkFlowService.GetStoreTransactionRequestsSignatures(id);
            list = response.Response;
            return PartialView(list);
        }

        /// <summary>
        /// Read-only view of a request.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiWorkFlowService.GetStoreTransactionRequestById(id);
            ApiMasterRequestsModel model = response.Response;

            // For a request that is not a main one (MainType above 0), its store details are taken
            // from the parent request, and the parent reference is then cleared.
            if (model != null && (int)model.MainType > 0)
            {
                model.StoreTransactionRequestNavigations = model.ParentRequestNavigation.StoreTransactionRequestNavigations;
                model.ParentRequestNavigation = null;
            }

            // Also replaces the TempData lines with this request's lines.
            await FillStoreRequestDetailsList(model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation);

            SecurityUserRepository securityUserRepository = new SecurityUserRepository(ConnectionString, CurrentLanguage);
            // Users of the current location group, for use by the view.
            ViewBag.SecurityUsers = securityUserRepository.FindUsersByGroup((int)CurrentUser.LocationCode , CurrentUser.UserCode);


            return PartialView(model);
        }

        /// <summary>
        /// Vendors are read straight from the repository, synchronously, and not through the API
        /// service.
        /// </summary>
        public JsonResult GetVendors()
        {
            CommonFunctionRepository commonFunctionRepository = new CommonFunctionRepository(ConnectionString, CurrentLanguage);
            List<VendorModel> list = commonFunctionRepository.GetVendors();

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Units for one item card. A missing item code asks for code 0. An empty result is
        /// returned as an empty JSON array.
        /// </summary>
        public async Task<ActionResult> GetUnits(int? itemCode = null)
        {
            var response = await _apiWorkFlowService.GetItemUnitByCard(itemCode.GetValueOrDefault());

            // A failed call returns the API message, localized with the inventory resources,
            // together with its status code.
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<ERP.Resources.INV.InventoryCommonRes>(response.Message ,response.StatusCode);
            }

            List<ItemUnitModel> list = new List<ItemUnitModel>();

            var res = response.Response.ToList();

            if (res.Count > 0) {
                return Json(response.Response, JsonRequestBehavior.AllowGet);
            }
            return Json(list, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Item cards for a dropdown. The serial is put before the name, e.g. serial "A12" and name
        /// "Bolt" give "A12 - Bolt".
        /// </summary>
        public async Task<ActionResult> GetItems()
        {
            var response = await _apiWorkFlowService.GetItemCard();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<ERP.Resources.INV.InventoryCommonRes>(response.Message, response.StatusCode);
            }

            List<ItemCardModel> list = response.Response.Select(s => new ItemCardModel()
            {
                ItemCardCode = s.ItemCardCode,
                Name = s.ItemCardSerial + " - " + s.Name,
                Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                DefaultItemUnitCode = s.ItemCardUnit.FirstOrDefault(p => p.IsDefault).ItemUnitCode,
            }).ToList();


            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Same parent-prefixed store list as Index, returned as JSON. Top-level stores are left
        /// out.
        /// </summary>
        public async Task<ActionResult> GetStore()
        {
            var storeResponse = await _apiWorkFlowService.GetStore();
            var response = storeResponse;

            var storeModelList = response.Response
                .Where(p => p.ParentId != 0)
                .Select(store => new Models.ERP.INV.StoreModel
                {
                    StoreCode = store.StoreCode,
                    Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Name).FirstOrDefault() + " - " + store.Name,
                    Arabic_Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Arabic_Name).FirstOrDefault() + " - " + store.Arabic_Name
                }).ToList();
            return Json(storeModelList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Like GetStore, but limited to the stores linked to the current user. A store with no
        /// code is matched as code 0.
        /// </summary>
        public async Task<ActionResult> GetStoreByUserList()
        {
            List<int> storeIdz = new List<int>();

            var GetStoreIdzResponse = await _apiWorkFlowService.GetStoreIdz(CurrentUser.UserCode);
            storeIdz.AddRange(GetStoreIdzResponse.Response);

            var storeResponse = await _apiWorkFlowService.GetStore();
            var response = storeResponse;

            var storeModelList = response.Response
                .Where(p => storeIdz.Contains(p.StoreCode.GetValueOrDefault()) && p.ParentId != 0)
                .Select(store => new Models.ERP.INV.StoreModel
                {
                    StoreCode = store.StoreCode,
                    Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Name).FirstOrDefault() + " - " + store.Name,
                    Arabic_Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Arabic_Name).FirstOrDefault() + " - " + store.Arabic_Name
                }).ToList();
            return Json(storeModelList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Adds an item line to the TempData list, or merges it into an existing one. A repeated
        /// item never adds a second line. Its quantity grows instead, and its cost is replaced by
        /// the new cost, not averaged.
        /// </summary>
        public async Task<JsonResult> AddStoreRequestDetails(int itemCode, double qty, double cost, int unitCode)
        {
            var CommonFunctionRepository = new CommonFunctionRepository(ConnectionString, CurrentLanguage);
            // Only the new-item branch below writes the dictionary back through the setter. The
            // merge branches change the entries returned by the getter.
            if (StoreRequestDetailsList.ContainsKey(itemCode))
            {
                // Same unit: the quantities simply add.
                if (StoreRequestDetailsList[itemCode].ItemUnitCode == unitCode)
                {
                    StoreRequestDetailsList[itemCode].AverageCost = cost;
                    StoreRequestDetailsList[itemCode].Quantity += (decimal)qty;
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    var ItemCardResponse = await _apiWorkFlowService.GetItemCard(itemCode);
                    var itemModel = ItemCardResponse.Response;
                    StoreRequestDetailsList[itemCode].AverageCost = cost;
                    // Different unit: the added quantity is multiplied by the new unit's Factor
                    // before it is added. The line keeps its first unit code. Example: qty 2 in a
                    // unit whose Factor is 12 adds 24. The lookup throws if the item card has no
                    // unit with this code.
                    StoreRequestDetailsList[itemCode].Quantity += (decimal)(qty * itemModel.ItemCardUnit.FirstOrDefault(p => p.ItemUnitCode == unitCode).Factor);
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
            }

            var ItemCardResponse1 = await _apiWorkFlowService.GetItemCard(itemCode);
            var item= ItemCardResponse1.Response;
            var getUnitByCardResponse = await _apiWorkFlowService.GetItemUnitByCard(itemCode);
            var responseList = getUnitByCardResponse.Response;
            var unit = responseList.FirstOrDefault(p => p.ItemUnitCode == unitCode);
            var detailsList = StoreRequestDetailsList;
            detailsList.Add(itemCode, new StoreTransactionRequestsDetailsModel
            {
                ItemCode = item.ItemCardCode.GetValueOrDefault(),
                ItemName = ViewBag.IsRTL ? item.Arabic_Name : item.Name,
                UnitName = ViewBag.IsRTL ? unit.Arabic_Name : unit.Name,
                Quantity = (decimal)qty,
                AverageCost = cost,
                ItemUnitCode = unitCode
            });
            // Stores the dictionary in TempData, which also covers the case where the getter
            // returned a new empty one.
            StoreRequestDetailsList = detailsList;

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Removes an item's line if present. Removing an item that isn't there still returns true.
        /// </summary>
        public JsonResult RemoveStoreRequestDetails(int itemCode)
        {
            if (StoreRequestDetailsList.ContainsKey(itemCode))
            {
                StoreRequestDetailsList.Remove(itemCode);
            }

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Feeds the edit grid from the TempData lines, with Kendo paging and sorting.
        /// </summary>
        public ActionResult StoreRequestDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            return Json(StoreRequestDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost, DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivileges.CloseRequest })]
        public async Task<ActionResult> CloseRequest(int id)
        {
            var response = await _apiWorkFlowService.GetStoreTransaction(new SearchStoreTransactionModel() 
            {
                SrchPending = true,
                SrchAccepted = true,
                SrchRefused = true,
                MasterRequestCode = id});
            if (response.Response != null && response.Response.Any(p => (int)p.TransactionStatus == 0))
                return Json(new ResultMessage<bool, string>(false, WF.PurchasesRequestRes.RequestHavePendingTransaction));
            bool status = false;
            string message = string.Empty;
            var time = GetClientDateTime(DateTime.UtcNow);
            try
            {
               var closeRequestRes = await _apiWorkFlowService.CloseStoreTransactionRequest(id);
               // As in Cancel, an unsuccessful API call leaves status false with an empty message.
               if (closeRequestRes.IsSucceded)
                {
                    message = WF.WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }

            }
            catch (Exception ex)
            {
                status = false;
                message = Resources.ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Close Store Request Error");
            }
            return Json(new ResultMessage<bool, string>(status, message));
        }


        /// <summary>
        /// Stores the request code that the receive screen reads next. It must be called before
        /// `ReceiveStoreTransaction()`.
        /// </summary>
        public ActionResult SetSessionVariable(int masterRequestCode)
        {
            Session["MasterRequestCode"] = masterRequestCode;
            return Json(new AjaxResult<bool>(true));
        }

        public async Task<ActionResult> ReceiveStoreTransaction()
        {
            // Unboxes the Session value, which throws if `SetSessionVariable` has not stored one
            // in this session.
            ViewBag.MasterRequestCode = (int)Session["MasterRequestCode"];
           var response = await _apiWorkFlowService.GetStore();
            ViewBag.StoreList = response.Response;

            // The authorization check runs after the store list is loaded. An unauthorized user
            // still gets only the unauthorized view.
            if (!CommonHelper.CheckAuthorization((int)SecurityPrivileges.AcceptAndRefuse))
                return View(UnAuthorized);

            return View();
        }

        /// <summary>
        /// Grid read for the transactions to receive. All three status filters are forced on, and
        /// each row is prepared for the grid.
        /// </summary>
        public async Task<ActionResult> StoreTransaction_Read([DataSourceRequest] DataSourceRequest request, SearchStoreTransactionModel searchModel)
        {
            searchModel.SrchPending = true;
            searchModel.SrchAccepted = true;
            searchModel.SrchRefused = true;
            var response = await _apiWorkFlowService.GetStoreTransaction(searchModel);
            // The target store comes from the first detail with indicator 1. A transaction without
            // such a detail makes this line throw.
            response.Response.ForEach(p => p.TransactionToStoreCode = p.StoreTransactionDetails.FirstOrDefault(x => (int)x.Indicator == 1).StoreCode);
            // Rows with status 1 show up as selected.
            response.Response.ForEach(p => p.IsSelected = (int)p.TransactionStatus == 1);
            // Null comments become empty strings.
            response.Response.ForEach(p => p.TransactionStatusComment = string.IsNullOrEmpty(p.TransactionStatusComment) ? string.Empty : p.TransactionStatusComment);

            // The success flag is tested only after the rows have been changed above.
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<ERP.Resources.INV.InventoryCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Lists the indicator 1 detail lines of one store transaction. Item cards and units go
        /// into ViewBag for the view to look up names, falling back to empty lists.
        /// </summary>
        public async Task<ActionResult> StoreTransactionDetails(int storeTransactionMasterCode)
        {

          var itemCardRes = await  _apiWorkFlowService.GetItemCard();
            ViewBag.ItemCard = itemCardRes.Response ?? new List<ItemCardModel>();
            var itemUnitRes = await _apiWorkFlowService.GetItemUnit();
            ViewBag.ItemUnit = itemUnitRes.Response ?? new List<ItemUnitModel>();
            var searchRes = await _apiWorkFlowService.GetStoreTransaction((object)storeTransactionMasterCode);
            var details = searchRes.Response;
            var list = details.StoreTransactionDetails.Where(p => (int)p.Indicator == 1).ToList();
            return PartialView(list);
        }


        [HttpPost, JsonFilter(Param = "lstStoreTransactionSignatureModel", JsonDataType = typeof(List<StoreTransactionSignatureModel>))]
        public async Task<ActionResult> ReceiveStoreTransaction(List<StoreTransactionSignatureModel> lstStoreTransactionSignatureModel)
        {
            

            if (!CommonHelper.CheckAuthorization((int)SecurityPrivileges.AcceptAndRefuse))
                return View(UnAuthorized);

            try
            {
                // Every signature gets the current user and the same client-local time before
                // saving, whatever was posted.
                lstStoreTransactionSignatureModel.ForEach(p => p.TransactionStatusBy = CurrentUser.UserCode);

                lstStoreTransactionSignatureModel.ForEach(p => p.TransactionStatusDate = GetClientDateTime(DateTime.UtcNow));

                bool isSucceded = true;
                string message = "";

                foreach (var item in lstStoreTransactionSignatureModel)
                {
                    var response = await _apiWorkFlowService.SaveStoreTransactionSignature(item);
                    if (!response.IsSucceded)
                    {
                        isSucceded = false;
                        message += $"  {ResourceMessage<ERP.Resources.INV.StoreTransactionRes>(response.Message)}";
                    }
                }
                return isSucceded ? Json(new ResultMessage<bool, string>(true, Resources.ValidationMessageRes.SaveSuccess))
                                  : Json(new ResultMessage<bool, string>(false, message));

            }
            catch (Exception ex)
            {
                // After an exception is logged, control falls through to the general error result
                // below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), LogCategory.Error, "Save Store Transaction Signature Error");
            }


            return Json(new ResultMessage<bool, string>(false, Resources.ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Item list for picking lines, filtered by nature, category, group and type. Each item
        /// shows its serial and name in the current language and uses its default unit.
        /// </summary>
        public async Task<ActionResult> StoreRequestItems_Read([DataSourceRequest] DataSourceRequest request, int masterRequestCode, int? srchNatureItemCode, int? srchItemCategoryCode, int? srchItemGroupCode, int? srchItemTypeCode)
        {
            var searchResponse = await _apiWorkFlowService.GetItemCarForRequest(srchNatureItemCode, srchItemCategoryCode, srchItemGroupCode, srchItemTypeCode);
            var response = new List<StoreTransactionRequestsDetailsModel>();

            // For an existing request, an item already on it shows that line's quantity. Other
            // items show 0. Example: if the request holds item 7 with quantity 5, item 7's row
            // shows 5.
            if (masterRequestCode > 0)
            {
                var masterReqResponse = await _apiWorkFlowService.GetStoreTransactionRequestById(masterRequestCode);
                var masterReq = masterReqResponse.Response;
                var transactionDetail = masterReq.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation;

                response = searchResponse.Response.Select(s => new StoreTransactionRequestsDetailsModel()
                {
                    ItemCode = s.ItemCardCode.GetValueOrDefault(),
                    ItemName = CurrentLanguage == Languages.English ? s.ItemCardSerial + " - " + s.Name : s.ItemCardSerial + " - " + s.Arabic_Name,
                    ItemUnitCode = s.ItemCardUnit.FirstOrDefault(p => p.IsDefault).ItemUnitCode,
                    Quantity = transactionDetail.Any(x => x.ItemCode == s.ItemCardCode) ? transactionDetail.FirstOrDefault(x => x.ItemCode == s.ItemCardCode).Quantity : 0
                }).ToList();

                // The success flag is tested after the payload has been used to build rows.
                return searchResponse.IsSucceded ? Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet)
                                                 : ResponseFailedMessage<ERP.Resources.INV.InventoryCommonRes>(searchResponse.Message, searchResponse.StatusCode);

            }

            response = searchResponse.Response.Select(s => new StoreTransactionRequestsDetailsModel()
            {
                ItemCode = s.ItemCardCode.GetValueOrDefault(),
                ItemName = CurrentLanguage == Languages.English ? s.ItemCardSerial + " - " + s.Name : s.ItemCardSerial + " - " + s.Arabic_Name,
                ItemUnitCode = s.ItemCardUnit.FirstOrDefault(p => p.IsDefault).ItemUnitCode,
                Quantity = 0
            }).ToList();

            return searchResponse.IsSucceded ? Json(response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet)
                                             : ResponseFailedMessage<ERP.Resources.INV.InventoryCommonRes>(searchResponse.Message, searchResponse.StatusCode);

        }
        /// <summary>
        /// Opens the report with a filter clause built from the request code. Example: code 15
        /// gives " where [WF_MasterRequests].[MasterRequestCode] =15". AJAX calls get the partial
        /// view, and other requests get the full page.
        /// </summary>
        public ActionResult StoreRequestDetails(int masterRequestCode)
        {
            ViewBag.RequestCode = " where [WF_MasterRequests].[MasterRequestCode] =" + masterRequestCode.ToString();
            if (Request.IsAjaxRequest())
                return PartialView("Report");
            else
                return View("Report");
        }
    }
}
