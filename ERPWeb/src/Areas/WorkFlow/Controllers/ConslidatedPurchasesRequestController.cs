/*
 * Serves the consolidated purchase request screens by relaying list, add, edit, delete, cancel and
 * detail calls to a workflow API service and looking up item cards through an inventory API
 * service. The detail lines shown in the form's grid are built by
 * FillConslidatedPurchasesRequestItemList, which converts quantities to each item's default unit
 * and keeps one row per item card. That result is stored in TempData through
 * PurchasesRequestsDetailsList, and GridConslidatedPurchasesRequestDetail_Read later reads it from
 * there. Save(id), Details or GetSummaryDetailsOfPurchasesRequests must therefore run before the
 * grid reads its rows. A successful add, delete or cancel notifies the workflow hub.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Helper;
using Models.Base.Resources;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.INV;
using Models.Personal;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATO.Integration.Dto;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class ConslidatedPurchasesRequestController : WorkFlowBaseController
    {
        #region --Properties--

        /// <summary>
        /// The request type is fixed for the whole controller. Its int form tags the API header
        /// data, the grid search filter and every saved model.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.ConslidatedPurchasesRequestApproval;
        private const int RequestTypeInt = (int)RequestTypeEnum;

        private readonly IApiWorkFlowService _apiWFService;
        private readonly IApiInventoryService _apiInventoryService;
        /// <summary>
        /// Holds the detail rows keyed by item card code, kept in TempData between requests. Peek
        /// reads the value without marking it for removal, so repeated grid reads still find it.
        /// When nothing is stored, the getter returns a new empty dictionary without saving it, and
        /// setting null clears the store.
        /// </summary>
        private Dictionary<int, PurchasesRequestDetailsModel> PurchasesRequestsDetailsList
        {
            get
            {
                return (Dictionary<int, PurchasesRequestDetailsModel>)(TempData.Peek("PurchasesRequestsDetailsList") ?? new Dictionary<int, PurchasesRequestDetailsModel>());
            }
            set
            {
                TempData["PurchasesRequestsDetailsList"] = value;
            }
        }
        /// <summary>
        /// Holds the purchase request codes last sent to GetSummaryDetailsOfPurchasesRequests,
        /// using the same TempData read pattern as the detail rows.
        /// </summary>
        private List<int> PurchasesRequestsCodes
        {
            get
            {
                return (List<int>)(TempData.Peek("PurchasesRequestsCodes") ?? new List<int>());
            }
            set { TempData["PurchasesRequestsCodes"] = value; }
        }
        #endregion

        #region --Constructors--
        public ConslidatedPurchasesRequestController(IApiWorkFlowService apiWFService,
            IApiInventoryService apiInventoryService)
        {
            this._apiWFService = apiWFService;
            this._apiInventoryService = apiInventoryService;

            // The header is set once per controller instance, so every later call through the
            // workflow service carries this request type.
            _apiWFService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);

            // Writes the menu code into the session during construction, so it is in place before
            // any action runs.
            System.Web.HttpContext.Current.Session["CurrentMenuCode"] = 572.ToString();
        }
        #endregion


        #region --Action Methods--
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ConslidatedPurchasesRequests })]
        public ActionResult Index()
        {
            // Repeats the privilege check already named in the attribute. When it fails, the
            // UnAuthorized view is returned instead of the list page.
            var authorization = CommonHelper.CheckAuthorization((int)SecurityPrivileges.ConslidatedPurchasesRequests);
            if (!authorization)
            {
                return View(UnAuthorized);
            }
            else
            {
                return View();
            }
        }

        /// <summary>
        /// Answers the Kendo grid's read call. The user and request type filters are set on the
        /// server and overwrite whatever the client posted. A null API response becomes an empty
        /// paging result, so the grid shows zero rows instead of failing.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> ConslidatedPurchasesRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;


            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);


            var result = (await _apiWFService.GetSearchConslidatedPurchasesRequest(searchModel)).Response
                ?? new DALTATOArchitectureBase.Paging.PagingResult<ConslidatedPurchasesRequestOutPutGridModel>();

            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ConslidatedPurchasesRequestAdd ,
            (int)SecurityPrivileges.ConslidatedPurchasesRequestUpdate})]
        public async System.Threading.Tasks.Task<ActionResult> Save(int? id)
        {
            // Clears the stored detail rows first, so an add form opens with an empty grid. An
            // edit form refills the rows below from the stored request.
            PurchasesRequestsDetailsList = null;

            var clientDateTime = GetClientDateTime(DateTime.UtcNow);

            ApiMasterRequestsModel model;
            if (id != null)
            {
                #region ConslidatedPurchasesRequest Edit Form

                var ConslidatedPurchasesRequestData =
                    await _apiWFService.GetConslidatedPurchasesRequest(id);
                model = ConslidatedPurchasesRequestData.Response;

                model.SetFactoryBeforeEdit(CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri(), CurrentLanguage);

                // Copies only the item, unit and quantity from the saved lines. The unit
                // conversion and the display names are added by
                // FillConslidatedPurchasesRequestItemList.
                var convertedToPurDetails = model.ConslidatedPurchasesRequest.ConslidatedPurchasesRequestDetailNavigations.Select(x => new PurchasesRequestDetailsModel
                {
                    ItemCardCode = x.ItemCardCode,
                    ItemUnitCode = x.ItemUnitCode,
                    Quantity = x.Quantity,

                }).ToList();

                // Each item card is fetched once, however many lines refer to it.
                var itemCardsCodes = convertedToPurDetails.Select(x => x.ItemCardCode).Distinct().ToList();
                var detailsItemCardsDataList = (await _apiInventoryService.GetItemCardsByCodesList(itemCardsCodes))
                        .Response.ToList();

                FillConslidatedPurchasesRequestItemList(convertedToPurDetails, detailsItemCardsDataList);

                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = clientDateTime;
                model.ModificationDateHijri = clientDateTime.ConvertDateToHijri();

                // The form becomes read-only if the request has any approval, is not of the
                // organizational main type, or was created by another user. The POST Save applies
                // the same three rules before it saves.
                if (model.HaveAnyApproval || model.MainType != (int)MainRequestType.Organizational ||
                    model.CreatedBy != CurrentUser.UserCode)
                {
                    model.CantEdit = true;
                }

                #endregion
            }
            else
            {
                #region ConslidatedPurchasesRequest Add From

                model = ApiMasterRequestsModel.CreateFactory(CurrentUser.UserCode, CurrentUser.EmployeeCode,
                    clientDateTime, clientDateTime.ConvertDateToHijri());


                model.ConslidatedPurchasesRequest = new ConslidatedPurchasesRequestModel()
                { ShipmentDate = clientDateTime };

                // Fills the location data for the new request before the form is rendered.
                await UserRequestTrackLocationData(_apiWFService, model, (RequestType)RequestTypeInt);


                #endregion
            }
            return PartialView(model);
        }

        #region Save
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 15287 })]
        public async System.Threading.Tasks.Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            #region Validation

            // Editing is judged against the stored request, not against flags posted back from the
            // form. A request code that returns no stored request is refused as well.
            if (model.MasterRequestCode != null)
            {
                var storedRequest = (await _apiWFService.GetConslidatedPurchasesRequest(model.MasterRequestCode)).Response;
                if (storedRequest == null || storedRequest.HaveAnyApproval ||
                    storedRequest.MainType != (int)MainRequestType.Organizational ||
                    storedRequest.CreatedBy != CurrentUser.UserCode)
                {
                    return Json(new { success = false, message = WFCommonRes.MsgCantEditRequestHaveAction });
                }
            }

            #endregion

            var saveMsg = string.Empty;

            var reqTypeSigs = new List<EmployeeModel>();

            // Captured before the save call, because it decides both the success path and whether
            // the hub is notified.
            bool isAdd = model.MasterRequestCode == null;

            #region Action
            model.RequestTypeCode = RequestTypeInt;

            if (!isAdd)
            {
                // On edit, each posted detail line is stamped with the master request code, so the
                // lines are tied to the request being replaced.
                model.ConslidatedPurchasesRequest
                    .ConslidatedPurchasesRequestDetailNavigations.ForEach(p =>
                        p.ConslidatedPurchasesRequestCode = model.MasterRequestCode.Value);
            }

            // The location always comes from the current user, whatever the form posted.
            model.LocationCode = CurrentUser.LocationCode;
            var postResponse = model.MasterRequestCode != null
                ? await _apiWFService.EditConslidatedPurchasesRequest(model, model.MasterRequestCode)
                : await _apiWFService.AddConslidatedPurchasesRequest(model);
            #endregion

            // An API failure returns the service's own message with success set to false.
            if (!postResponse.IsSucceded)
            {
                return Json(new { success = false, message = postResponse.Message });
            }

            #region Prepare Message
            saveMsg = ValidationMessageRes.SaveSuccessWithSendingEmail;
            if (isAdd)
            {
                // Only a new request starts the workflow hub notification. An edit just returns
                // the message.
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }
            return Json(new { success = postResponse.IsSucceded, message = saveMsg });
            #endregion
        }
        #endregion

        /// <summary>
        /// Stores the selected codes first, even when they are null. A null list clears the detail
        /// rows and still reports true. Otherwise the summary lines and their item cards are
        /// fetched and converted into the stored grid rows.
        /// </summary>
        public async System.Threading.Tasks.Task<ActionResult> GetSummaryDetailsOfPurchasesRequests(List<int> purchasesRequestCodes)
        {
            PurchasesRequestsCodes = purchasesRequestCodes;

            if (purchasesRequestCodes == null)
            {
                PurchasesRequestsDetailsList = null;
                return Json(true, JsonRequestBehavior.AllowGet);
            }

            var response = await _apiWFService.GetSummaryDetailsOfPurchasesRequests(purchasesRequestCodes);
            var purchasesRequestsDetailsList = response.Response.ToList();

            var itemCardsCodes = purchasesRequestsDetailsList.Select(x => x.ItemCardCode).Distinct().ToList();
            var itemCardsList = (await _apiInventoryService.GetItemCardsByCodesList(itemCardsCodes))
                     .Response.ToList();

            FillConslidatedPurchasesRequestItemList(purchasesRequestsDetailsList, itemCardsList);

            return Json(true, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Rebuilds the stored detail rows from the given lines. For each item card, the lines with
        /// that card multiply their quantity by the Factor of their own unit, then switch to the
        /// card's default unit and take localized item and unit names. For example, a quantity of 3
        /// in a unit whose Factor is 12 becomes 36 in the default unit. Lines whose card is not in
        /// itemCardsList keep their original unit, quantity and empty names.
        /// </summary>
        private void FillConslidatedPurchasesRequestItemList(List<PurchasesRequestDetailsModel> purchasesRequestsDetailsList, List<ItemCardModel> itemCardsList)
        {
            // Clears the store before rebuilding. If the rebuild throws, the getter then yields an
            // empty dictionary rather than stale rows.
            PurchasesRequestsDetailsList = null;
            foreach (var item in itemCardsList)
            {
                var defaultItemCardUnit = item.ItemCardUnit.FirstOrDefault(p => p.IsDefault)!;

                purchasesRequestsDetailsList
                    .Where(p => p.ItemCardCode == item.ItemCardCode).ToList()
                    .ForEach(purchasesRequestsDetail =>
                {
                    // The lookup uses the line's unit before it is overwritten on the next
                    // statement, so this multiplication must stay first.
                    purchasesRequestsDetail.Quantity *= (decimal)item.ItemCardUnit
                        .FirstOrDefault(p => p.ItemUnitCode == purchasesRequestsDetail.ItemUnitCode)!.Factor;

                    purchasesRequestsDetail.ItemUnitCode = defaultItemCardUnit.ItemUnitCode;
                    purchasesRequestsDetail.ItemCardCode =
                        item.ItemCardCode ?? 0;

                    // ViewBag.IsRTL chooses between the Arabic name and the other name, for both
                    // the item and its default unit.
                    purchasesRequestsDetail.ItemName = (bool)ViewBag.IsRTL ? item.Arabic_Name : item.Name;
                    purchasesRequestsDetail.UnitName = (bool)ViewBag.IsRTL ? item.ItemCardUnit.FirstOrDefault(x => x.IsDefault)!.ItemUnit.Arabic_Name : item.ItemCardUnit.FirstOrDefault(x => x.IsDefault)!.ItemUnit.Name;
                });

            }

            // Keeps the first line of each item card group as the row for that item. The
            // quantities of later lines with the same card are not added to it.
            purchasesRequestsDetailsList = purchasesRequestsDetailsList.GroupBy(p => p.ItemCardCode)
                .Select(p => p.FirstOrDefault()).ToList();

            // A null item card code becomes key 0. Because the grouping above leaves one row per
            // card, the keys do not collide.
            PurchasesRequestsDetailsList = purchasesRequestsDetailsList.ToDictionary(p => p.ItemCardCode ?? 0, p => p);
        }

        public ActionResult GridConslidatedPurchasesRequestDetail_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Serves the rows stored by the last fill. Kendo applies paging, sorting and filtering
            // to them in memory.
            return Json(PurchasesRequestsDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ConslidatedPurchasesRequestDelete })]
        public async System.Threading.Tasks.Task<ActionResult> Delete(int id)
        {
            bool status;
            string message;
            // Any exception is logged and reported as the general error. A response that is not
            // successful is reported as a failed delete.
            try
            {
                var postResponse = await _apiWFService.RemoveConslidatedPurchasesRequest(id);

                if (postResponse.IsSucceded)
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
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Conslidated Purchases Request Error");
            }

            // The hub is notified only after a successful delete.
            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            return Json(new { success = status, message });
        }
        #endregion

        #region Cancel
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivileges.ConslidatedPurchasesRequestCancel })]
        public async System.Threading.Tasks.Task<ActionResult> Cancel(int id)
        {
            // When the privilege is missing, the UnAuthorized view is returned rather than the
            // JSON shape that the other outcomes use.
            if (!CheckAuthorization((int)SecurityPrivileges.ConslidatedPurchasesRequestCancel))
            {
                return View(UnAuthorized);
            }

            var status = false;
            string message = string.Empty;
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            var reqTypeSigs = new List<EmployeeModel>();
            try
            {
                var dataResponse = await _apiWFService.GetConslidatedPurchasesRequestWithOutSigById(id);
                var req = dataResponse.Response;

                var model = new ApiMasterRequestsModel();
                // The cancel model is built by its factory from the request id, the current user
                // and the client time in Gregorian and Hijri form.
                model.CreateFactoryForCancelRequest(id, CurrentUser.UserCode, clientDateTime, clientDateTime.ConvertDateToHijri());

                var postResponse = await _apiWFService.CancelRequest(model);
                reqTypeSigs = postResponse.Response;

                // If the call returns without success and without throwing, status stays false and
                // the message stays empty.
                if (postResponse.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Cancel Conslidated Purchases Request Error");
            }

            if (status)
            {
                StartWorkFlowHub((RequestType)RequestTypeInt);
            }

            return Json(new { success = status, message });
        }

        public async System.Threading.Tasks.Task<ActionResult> RequestSignaturesStatus(int id)
        {
            // Loads the approval signatures of the request for the status partial view.
            var datResponse = await _apiWFService.GetMasterRequestsSignatures(id);
            var model = datResponse.Response;

            return PartialView("_RequestSignaturesStatus", model);
        }

        #endregion

        #region Details
        public async System.Threading.Tasks.Task<ActionResult> Details(int id)
        {
            // Builds the detail rows in the same way as the edit form, so the detail grid reads
            // the converted rows from TempData.
            var ConslidatedPurchasesRequestData = await _apiWFService.GetConslidatedPurchasesRequestDetails(id);
            var model = ConslidatedPurchasesRequestData.Response;

            var convertedToPurDetails = model.ConslidatedPurchasesRequest.ConslidatedPurchasesRequestDetailNavigations.Select(x => new PurchasesRequestDetailsModel
            {
                ItemCardCode = x.ItemCardCode,
                ItemUnitCode = x.ItemUnitCode,
                Quantity = x.Quantity,

            }).ToList();

            var itemCardsCodes = convertedToPurDetails.Select(x => x.ItemCardCode).Distinct().ToList();
            var detailsItemCardsDataList = (await _apiInventoryService.GetItemCardsByCodesList(itemCardsCodes))
                    .Response.ToList();

            FillConslidatedPurchasesRequestItemList(convertedToPurDetails, detailsItemCardsDataList);

            // For a positive main type, the scholarship request is copied up from the parent
            // request and the parent navigation is dropped from the model sent to the view.
            if (model != null && model.MainType > 0)
            {
                model.ScholarshipRequest = model.ParentRequestNavigation.ScholarshipRequest;
                model.ParentRequestNavigation = null;
            }

            return PartialView(model);

        }

        #endregion


        public async System.Threading.Tasks.Task<ActionResult> GetNotConslidatedPurchasesRequests(int? conslidatedPurchasesRequestCode)
        {
            var result = await _apiWFService.GetNotConslidatedPurchasesRequests(conslidatedPurchasesRequestCode);

            if (!result.IsSucceded)
                return ResponseFailedMessage<global::Models.ERP.Resources.INV.InventoryCommonRes>(result.Message, result.StatusCode);

            var data = result.Response.ToList();
            // Each request gets its master request number as the text shown in the list.
            data.ForEach(x => x.DisplayForList = x.MasterRequestCodeNavigation.MasterRequestNo.ToString());

            return Json(data, JsonRequestBehavior.AllowGet);
        }

        public async System.Threading.Tasks.Task<ActionResult> GetConslidatedPurchasesRequests(int? constConslidatedPurchasesRequestCode = 0)
        {
            // The default of 0 is sent to the service as null.
            if (constConslidatedPurchasesRequestCode == 0)
                constConslidatedPurchasesRequestCode = null;

            var result = await _apiWFService.GetConslidatedPurchasesRequests(constConslidatedPurchasesRequestCode);

            if (!result.IsSucceded)
                return ResponseFailedMessage<global::Models.ERP.Resources.INV.InventoryCommonRes>(result.Message, result.StatusCode);

            var data = result.Response;
            return Json(data, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
