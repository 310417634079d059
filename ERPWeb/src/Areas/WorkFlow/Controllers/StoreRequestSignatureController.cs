/*
 * Drives the signing step for store transaction requests in the workflow area, mostly through
 * calls to IApiWorkFlowService. Index and StoreRequest_Read list the requests waiting on the
 * current user. Save(id, requestId) renders one request for signing, and Save(list) posts a batch
 * of approvals or refusals. A signatory can also issue stock against a request. SetSessionVariable
 * records which signature and request to use, StoreTransaction (GET) builds the issue form, and
 * the detail actions keep draft lines in a TempData dictionary. StoreTransaction (POST) then saves
 * the signature with updated supplied quantities before adding or editing the transaction.
 */
#region Using Directives


using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using BLL.Base;
using BLL.Logging;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using Models.Logging;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using DALTATOArchitectureBase.Paging;
using Unity.Interception.Utilities;
using RequestType = Models.Base.RequestType;
using DataSourceRequest = Kendo.Mvc.UI.DataSourceRequest;
using Models.WorkFlow.ApiDto;
using System;
#endregion


namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// The StoreRequestSignatureController class.
    /// </summary>
    public class StoreRequestSignatureController : WorkFlowBaseController
    {
        /// <summary>
        /// Every request this controller reads or saves is scoped to the store transaction request
        /// type; the int copy is used for SQL text, search filters and API fields.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.WFStoreTransactionRequests;
        private const int RequestTypeInt = (int)RequestType.WFStoreTransactionRequests;

        #region Properties

        /// <summary>
        /// Draft transaction lines keyed by a running integer. Peek reads without marking the entry
        /// for removal, so the list survives across the grid's AJAX calls. A missing or differently
        /// typed entry yields a new empty dictionary, and assigning null therefore resets the list
        /// to empty on the next read.
        /// </summary>
        Dictionary<int, StoreTransactionDetailModel> StoreTransactionDetailsList
        {
            get => TempData.Peek("StoreTransactionDetailsList") as Dictionary<int, StoreTransactionDetailModel> ??
                        new Dictionary<int, StoreTransactionDetailModel>();
            set => TempData["StoreTransactionDetailsList"] = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Workflow API client that every action in this controller goes through.
        /// </summary>
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public StoreRequestSignatureController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
            // Attaches header data built from this controller's request type to the integration
            // manager before any action calls the service.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }

        #endregion

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIDs.signed })]
        [Audit]
        public async Task<ActionResult> Index(int? requestId)
        {
            // Loads the request type's settings row so the view knows whether a comment is
            // required when refusing or approving; the id comes from the constant, not from user
            // input.
            var requestTypeModel = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();

            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            var response =await _apiWorkFlowService.GetStore();
            // A null API response shows the failure view instead of the store list.
            if (response== null)
                return View(ApiResponseFailure);

            // Only child stores (ParentId not 0) are listed, each labelled "Parent - Child". If no
            // store has a StoreCode equal to the ParentId, the null name concatenates as empty,
            // giving " - Child".
            List<StoreModel> storeModels = response.Response.Where(p => p.ParentId != 0).Select(store => new StoreModel
            {
                StoreCode = store.StoreCode,
                Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Name).FirstOrDefault() + " - " + store.Name,
                Arabic_Name = response.Response.Where(x => x.StoreCode == store.ParentId).Select(x => x.Arabic_Name).FirstOrDefault() + " - " + store.Arabic_Name
            }).ToList();

            // The optional request id is handed to the view so it can open that request directly.
            if (requestId != null)
                ViewBag.RequestId = requestId;
            ViewBag.StoreReqest = storeModels;
            return View();
        }
        /// <summary>
        /// Grid read for requests awaiting the current user's signature. The user and request type
        /// are overwritten on the server, so the client cannot search other users or request types.
        /// </summary>
        public async Task<ActionResult> StoreRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
            searchModel.SrchUserId = CurrentUser.UserCode;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            // The search form's date range is copied into the fields the API filters on.
            searchModel.FromRequestDate = searchModel.SrchFromDate;
            searchModel.ToRequestDate = searchModel.SrchToDate;
            var wfMasterRequestsSignatures = (await _apiWorkFlowService.GetRequestSignaturesByUser(searchModel)).Response;
            // The API's paged result is mapped back into the Kendo data source shape the grid
            // expects.
            return Json(ConvertPagingResultToDataSourceResult(wfMasterRequestsSignatures), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Save Signature for store request
        /// </summary>
        /// <param name="id">Signature ID</param>
        /// <param name="requestId">Store Request ID</param>
        /// <returns>StoreRequestSignaturePartial View</returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIDs.Signature })]
        public async Task<ActionResult> Save(int id, int requestId)
        {
            // Model for the signing form, tied to the signature row (id) and the request being
            // signed.
            var model = new ApiMasterRequestsSignatureModel() { MasterRequestSignatureCode = id, MasterRequestCode = requestId };

            // Get Request with its details
            var responseRequest = await _apiWorkFlowService.GetStoreTransactionRequestById(requestId);
            // When MainType is above zero, the store details are taken from the parent request.
            // The parent link is then dropped, so the request placed in ViewBag carries only its
            // own data plus the copied details.
            var request = responseRequest.Response;
            if (request != null && request.MainType > 0)
            {
                request.StoreTransactionRequestNavigations = request.ParentRequestNavigation.StoreTransactionRequestNavigations;
                request.ParentRequestNavigation = null;
            }
            // Request store
            var responseStore = await _apiWorkFlowService.GetStore(request.StoreTransactionRequestNavigations.StoreCode);
            // Store names are resolved separately for the receiving store and the issuing (From)
            // store, in the current UI language.
            ViewBag.StoreName = CurrentLanguage == Languages.English ? responseStore.Response.Name : responseStore.Response.Arabic_Name;


            var responseFromStore = await _apiWorkFlowService.GetStore(request.StoreTransactionRequestNavigations.FromStoreCode);
            ViewBag.FromStoreName = CurrentLanguage == Languages.English ? responseFromStore.Response.Name : responseFromStore.Response.Arabic_Name;

            // Item Card with its Unit
            foreach (var item in request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation)
            {
                // Each detail line costs two API calls, one for the item card and one for the
                // unit; a null unit code is sent as 0.
                var responseItemCard = await _apiWorkFlowService.GetItemCard(item.ItemCode);
                var itemCard = responseItemCard.Response;

                var responseItemUnit = await _apiWorkFlowService.GetItemUnit(item.ItemUnitCode??0);
                var itemUnit = responseItemUnit.Response;

                // Fills display names on the matching detail rows, clears the back reference to
                // the request, and turns a null supplied quantity into 0 so the view shows a
                // number.
                request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation
                    .Where(p => p.StoreTransactionRequestDetailCode == item.StoreTransactionRequestDetailCode).ToList()
                    .ForEach(p =>
                    {
                        p.WF_StoreTransactionRequests = null;
                        p.ItemName = CurrentLanguage == Languages.Arabic ? itemCard.Arabic_Name : itemCard.Name;
                        p.UnitName = CurrentLanguage == Languages.Arabic ? itemUnit.Arabic_Name : itemUnit.Name;
                        p.QuantitySupplied = p.QuantitySupplied.HasValue ? p.QuantitySupplied : 0;
                    });


            }

            // Save info of signatory
            var signature = request.WfMasterRequestsSignatures
                .FirstOrDefault(p => p.MasterRequestSignatureCode == id);
            // If the request has no signature with this id, the step number falls back to 0 and
            // the inverse comment stays null.
            model.StepNumber = signature?.StepNumber ?? 0;
            model.SignatureCommentInverse = signature?.SignatureCommentInverse;

            // Create View Bag values
            request.CreatedByUser = CurrentLanguage == Languages.Arabic
                ? request.CreatedByNavigation.Arabic_Name
                : request.CreatedByNavigation.Name;
            // The whole request, including the creator's localized name, goes to the partial
            // through ViewBag; only the signature model is the view model.
            ViewBag.RequestModel = request;
            ViewBag.TrackIsOrdered = request.TrackCodeNavigation.IsOrdered;

            // Same settings lookup as in Index, so the partial can enforce mandatory comments on
            // its own.
            var requestTypeModel = DAL.Base45.DapperDataLayer.Query<RequestTypeModel>(ConnectionString, $"select * from WF_RequestType where RequestTypeId ={RequestTypeInt}").FirstOrDefault();

            ViewBag.SignatureRefusedComentMandatory = requestTypeModel.SignatureRefusedComentMandatory;
            ViewBag.SignatureApprovedComentMandatory = requestTypeModel.SignatureApprovedCommentMandatory;

            return PartialView(model);
        }
        /// <summary>
        /// Saving request signature
        /// </summary>
        /// <param name="lstRequestSignatureModel">list of approved or refused requests</param>
        /// <returns>bool</returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)PrivilegeIDs.SaveSignature })]
        [JsonFilter(Param = nameof(lstRequestSignatureModel), JsonDataType = typeof(List<ApiMasterRequestsSignatureModel>))]
        public async Task<ActionResult> Save(List<ApiMasterRequestsSignatureModel> lstRequestSignatureModel)
        {
            // Track the batch outcome: whether any row failed and whether any row saved.
            var anyException = false;
            var anySuccess = false;
            var message = string.Empty;
            // An Approved value of 0 means no decision was picked. One such row rejects the whole
            // batch before anything is saved.
            if (lstRequestSignatureModel.Any(p => p.Approved == 0))
            {
                return Json(new { success = false, msg = ValidationMessageRes.SelectAnotherOption });
            }
            // Rows are saved one by one; a failure on one row is recorded and the loop carries on
            // with the rest.
            foreach (var model in lstRequestSignatureModel)
            {
                try
                {
                    // Each row is stamped with the client-local time, as a date, an HH:mm:ss
                    // string and a Hijri date.
                    var dateTimeRequest = GetClientDateTime(DateTime.UtcNow);

                    model.SignatureDate = dateTimeRequest;
                    model.SignatureTime = dateTimeRequest.ToString("HH:mm:ss");
                    model.SignatureDateHijri = DateUtilities.ConvertDateToHijri(dateTimeRequest);

                    model.UserCode = CurrentUser.UserCode;
                    // Turn is always sent as 1 for these signatures.
                    model.Turn = 1; // Predefined
                    model.RequestTypeCode = RequestTypeInt;
                    var response = await _apiWorkFlowService.SaveSignature(model);
                    var erroApi = !response.IsSucceded;
                    // The message is overwritten on every row, so only the last API response's
                    // message can reach the user.
                    message = response.Message;
                    if (erroApi)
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
                    LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save store Request Signature Error", gloabalConnectionString: false);
                }
            }

            // The outcome depends on both flags. If every row failed, the call fails with the last
            // API message, or the generic text when that is empty. For example, with three rows of
            // which one fails, the result is success with the partial-error message. With no
            // failures it is plain success.
            if (anyException && !anySuccess)
            {
                return Json(new { success = false, msg = String.IsNullOrEmpty(message) ? ValidationMessageRes.SaveFailed : message });
            }
            // The workflow hub is started only when at least one signature was saved.
            StartWorkFlowHub(RequestType.WFStoreTransactionRequests);
            if (anyException)
            {
                return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithEmailAndErrorinSomeRows });
            }
            return Json(new { success = true, msg = ValidationMessageRes.SaveSuccessWithSendingEmail });
        }
        /// <summary>
        /// Must run before the StoreTransaction GET in the same session. That action reads both
        /// keys with unboxing casts, which require the values to be present.
        /// </summary>
        public ActionResult SetSessionVariable(int id, int requestId)
        {
            Session["sigId"] = id;
            Session["requestId"] = requestId;
            return Json(new { success = true });
        }

        /// <summary>
        /// Signatory award from store request
        /// </summary>
        /// <returns>StoreTransaction View</returns>
        public async Task<ActionResult> StoreTransaction()
        {
            // Authorization is checked in code against the Signature privilege instead of through
            // an attribute.
            if (!CommonHelper.CheckAuthorization((int)PrivilegeIDs.Signature))
            {
                return View(UnAuthorized);
            }

            // Signature and request ids come from the session values set by SetSessionVariable.
            var id = (int)Session["sigId"];
            var requestId = (int)Session["requestId"];
            //Transaction Type
            var transactionTypeCode = (int)TransactionTypeCode.PendingIssuanceTransaction;
            // Indicator type passed to the transaction model as is.
            byte IndicatorType = 3; 
            // The pending-issuance transaction type supplies the form's label, colour and whether
            // prices are shown.
            var responseTransactionType = await _apiWorkFlowService.GetTransactionType(transactionTypeCode);
            ViewBag.transactionType = CurrentLanguage == Languages.Arabic
                ? responseTransactionType.Response.Arabic_Name
                : responseTransactionType.Response.Name;
            ViewBag.transactionColor = responseTransactionType.Response.Color;
            ViewBag.ShownPrice = responseTransactionType.Response.ShownPrice;
            // ItemCard
            var responseItemCard = await _apiWorkFlowService.GetItemCard();
            // Full item card and unit lists go to the view; a null API response becomes an empty
            // list.
            ViewBag.ItemCard = (responseItemCard.Response ?? new List<ItemCardModel>());



            // Item Unit
            var responseItemUnit = await _apiWorkFlowService.GetItemUnit();
            ViewBag.ItemUnit = (responseItemUnit.Response ?? new List<ItemUnitModel>());



            // Transaction Type User Privilege
            var responseTrsTypeUserPrivilage = await _apiWorkFlowService.GetTransactionTypeUserPrivilege(transactionTypeCode, CurrentUser.UserCode);
            // The current user's rights on this transaction type decide whether the form allows
            // editing and shows prices.
            ViewBag.CanEdit = responseTrsTypeUserPrivilage.Response.CanEdit;
            ViewBag.ViewPrice = responseTrsTypeUserPrivilage.Response.ViewPrice;

            // Request
            var responseRequest = await _apiWorkFlowService.GetStoreTransactionRequestById(requestId);
            var request = responseRequest.Response;

            // New issue transaction tied to the signature and request, dated with client-local
            // time.
            var transactionModel = new StoreTransactionMasterModel();
            transactionModel.TransactionDate = GetClientDateTime(DateTime.UtcNow);
            transactionModel.TransactionTypeCode = (int)TransactionTypeCode.PendingIssuanceTransaction;
            transactionModel.MasterRequestSignatureCode = id;
            transactionModel.MasterRequestCode = requestId;

            // The serial is requested for the issuing store; a null FromStoreCode is sent as 0.
            var responseSerial =await _apiWorkFlowService.GetTransactionSerialNo(request.StoreTransactionRequestNavigations.FromStoreCode ?? 0, (int)TransactionTypeCode.PendingIssuanceTransaction);
            transactionModel.StoreTransactionMasterSerial = responseSerial.Response;

            // Stock moves from the request's From store to the store that made the request.
            transactionModel.TransactionStoreCode = request.StoreTransactionRequestNavigations.FromStoreCode ?? 0;
            transactionModel.TransactionToStoreCode = request.StoreTransactionRequestNavigations.StoreCode;


            var responseStore = await _apiWorkFlowService.GetStore(request.StoreTransactionRequestNavigations.StoreCode);
            ViewBag.StoreName = CurrentLanguage == Languages.English ? responseStore.Response.Name : responseStore.Response.Arabic_Name;


            var responseFromStore = await _apiWorkFlowService.GetStore(request.StoreTransactionRequestNavigations.FromStoreCode);
            ViewBag.FromStoreName = CurrentLanguage == Languages.English ? responseFromStore.Response.Name : responseFromStore.Response.Arabic_Name;

            // Item Card with its Unit
            foreach (var item in request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation)
            {
                var responseItemCardDetial = await _apiWorkFlowService.GetItemCard(item.ItemCode);
                var itemCardDetial = responseItemCardDetial.Response;

                var responseItemUnitDetial = await _apiWorkFlowService.GetItemUnit(item.ItemUnitCode ?? 0);
                var itemUnitDetial = responseItemUnitDetial.Response;

                // Unlike Save, names are filled only when both the item card and the unit were
                // found; otherwise the row keeps its existing names.
                if (itemCardDetial != null && itemUnitDetial != null)
                    request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation
                        .Where(p => p.StoreTransactionRequestDetailCode == item.StoreTransactionRequestDetailCode).ToList()
                        .ForEach(p =>
                        {
                            p.WF_StoreTransactionRequests = null;
                            p.ItemName = CurrentLanguage == Languages.Arabic ? itemCardDetial.Arabic_Name : itemCardDetial.Name;
                            p.UnitName = CurrentLanguage == Languages.Arabic ? itemUnitDetial.Arabic_Name : itemUnitDetial.Name;
                            p.QuantitySupplied = p.QuantitySupplied.HasValue ? p.QuantitySupplied : 0;
                        });
            }

            request.CreatedByUser = CurrentLanguage == Languages.Arabic
                ? request.CreatedByNavigation.Arabic_Name
                : request.CreatedByNavigation.Name;
            ViewBag.RequestModel = request;


            // Clear Temp Data
            StoreTransactionDetailsList = null;

            transactionModel.IndicatorType = IndicatorType;
            return View(transactionModel);
        }

        /// <summary>
        /// Add new store request 
        /// </summary>
        /// <param name="model">StoreTransactionMasterModel Model</param>
        /// <returns>Status Of Save</returns>
        [HttpPost]
        public async Task<ActionResult> StoreTransaction(StoreTransactionMasterModel model)
        {
            // Same in-code Signature privilege check as the GET; validation errors come back as
            // JSON.
            if (!CommonHelper.CheckAuthorization((int)PrivilegeIDs.Signature))
            {
                return View(UnAuthorized);
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, msg = GetModelError() });
            }

            try
            {
                // Get Model by Request
                var responseSignature =await _apiWorkFlowService.GetMasterRequestSignatureById(model.MasterRequestSignatureCode);
                var signatureModel = responseSignature.Response;


                #region Update Signature and Request
                var requestAwardDateTime = GetClientDateTime(DateTime.UtcNow);
                signatureModel.SignatureDate = requestAwardDateTime;
                signatureModel.SignatureTime = requestAwardDateTime.ToString("HH:mm:ss");
                signatureModel.SignatureDateHijri = DateUtilities.ConvertDateToHijri(requestAwardDateTime);

                signatureModel.UserCode = CurrentUser.UserCode;

                // The request is reloaded so supplied quantities are updated on current data.
                var responseRequest = await _apiWorkFlowService.GetStoreTransactionRequestById(model.MasterRequestCode.Value);
                var request = responseRequest.Response;

                var requestDetails = request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation;

                // Adds each posted line's quantity to every request detail with the same item and
                // unit. For example, supplied 4 plus a line of 3 gives 7, and two posted lines for
                // one item add up. The (int) cast drops any fractional part, and a null supplied
                // value counts as 0.
                model.StoreTransactionDetails.ForEach(item =>
                    requestDetails.Where(p => p.ItemCode == item.ItemCode && p.ItemUnitCode == item.UnitCode).ForEach(
                        p => p.QuantitySupplied = p.QuantitySupplied.GetValueOrDefault() + (int)item.Quantity));

                // The signature and updated quantities are saved before the transaction. A failure
                // here stops before any transaction is written. A failure later still leaves the
                // signature saved.
                var responseSignatureSave = await _apiWorkFlowService.SaveStoreUserSignature(signatureModel, requestDetails);
                if (!responseSignatureSave.IsSucceded)
                    return ResponseFailedMessage<StoreTransactionRes>(responseSignatureSave.Message, responseSignatureSave.StatusCode);

                #endregion

                // A present master code means the transaction already exists and is edited;
                // otherwise a new one is added.
                if (model.StoreTransactionMasterCode != null)
                {
                    var response = await _apiWorkFlowService.EditStoreTransaction(model, model.StoreTransactionMasterCode);
                    var responseStatus= response.IsSucceded;
                   return responseStatus? Json(new { success = true, msg = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<StoreTransactionRes>(response.Message, response.StatusCode);          
                }

                var responseAdd = await _apiWorkFlowService.AddStoreTransaction(model);
                // The saved transaction's serial is read for the success message, e.g. the serial
                // placed into StoreTransactionRes.SaveSuccessWithSerial.
                int transactionSerial = responseAdd.Response.StoreTransactionMasterSerial;

                 
                return responseAdd.IsSucceded ? Json(new { success = true, msg = string.Format(StoreTransactionRes.SaveSuccessWithSerial, transactionSerial) }) : ResponseFailedMessage<StoreTransactionRes>(responseAdd.Message, responseAdd.StatusCode); 
            }
            catch (Exception ex)
            {
                // Any exception is logged and the user gets the generic error below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Store Transaction Error",gloabalConnectionString:false);
            }

            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }



        #region TempData
        /// <summary>
        /// Save transaction detail in TempData
        /// </summary>
        /// <param name="model">StoreTransactionDetailModel</param>
        /// <returns>operation result</returns>
        public JsonResult AddStoreTransactionDetails(StoreTransactionDetailModel model)
        {
            // Uses the posted string expiry date when one is given, else the date inside the
            // nested detail.
            var expireDate = string.IsNullOrEmpty(model.StrExpireDate) ? model.StoreTransactionDetail.ExpireDate : Convert.ToDateTime(model.StrExpireDate);
            // A line with the same item, unit and expiry date is merged by adding quantities, e.g.
            // 3 then 2 gives one line of 5.
            if (StoreTransactionDetailsList.Values.Any(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.ExpireDate == expireDate))
            {
                StoreTransactionDetailsList.Values
                    .Where(p => p.ItemCode == model.ItemCode && p.UnitCode == model.UnitCode && p.ExpireDate == expireDate)
                    .ToList().ForEach(p => p.Quantity += model.Quantity);
            }
            else
            {
                // The new line's key is the highest key plus 1: keys {1, 2, 5} give 6, and an
                // empty list gives 1. The dictionary is written back so that a list freshly
                // created by the getter is stored.
                var detailsList = StoreTransactionDetailsList;
                detailsList.Add(detailsList.Keys.DefaultIfEmpty(0).Max() + 1, new StoreTransactionDetailModel()
                {
                    ItemCode = model.ItemCode,
                    UnitCode = model.UnitCode,
                    Quantity = model.Quantity,
                    Unit = model.Unit,
                    UnitPrice = model.UnitPrice,
                    NoteAr = model.StoreTransactionDetail.NoteAr,
                    NoteEn = model.StoreTransactionDetail.NoteEn,
                    ExpireDate = expireDate,
                    StoreTransactionMasterCode = model.StoreTransactionMasterCode
                });
                StoreTransactionDetailsList = detailsList;
            }
            return Json(
                new
                {
                    success = true,
                    msg = ValidationMessageRes.SaveSuccess
                }, JsonRequestBehavior.DenyGet);
        }

        /// <summary>
        /// Remove Store Transaction Detail
        /// </summary>
        /// <param name="itemCode"></param>
        /// <param name="unitCode"></param>
        /// <returns></returns>
        public JsonResult RemoveStoreTransactionDetail(int itemCode, int unitCode)
        {
            // Removes the first line for the item and unit, whatever its expiry. If none matches,
            // FirstOrDefault yields key 0, which is never assigned because keys start at 1, so
            // nothing is removed.
            var index = StoreTransactionDetailsList.Where(p => p.Value.ItemCode == itemCode && p.Value.UnitCode == unitCode).Select(p => p.Key).FirstOrDefault();
            if (StoreTransactionDetailsList.ContainsKey(index))
            {
                StoreTransactionDetailsList.Remove(index);
            }
            return Json(true, JsonRequestBehavior.DenyGet);
        }
        /// <summary>
        /// Clear Store Transaction Detail
        /// </summary>
        /// <returns></returns>
        public JsonResult ClearStoreTransactionDetail()
        {
            // Setting null makes the next read return an empty list.
            StoreTransactionDetailsList = null;
            return Json(true, JsonRequestBehavior.DenyGet);
        }
        /// <summary>
        /// Store Transaction read from TempData
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ActionResult StoreTransactionDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            // An empty draft list returns an empty grid result.
            if (StoreTransactionDetailsList.Count == 0)
            {
                return Json(new List<StoreTransactionMasterModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            return Json(StoreTransactionDetailsList.Select(p => p.Value).ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region

        /// <summary>
        /// Get Items (Fill in DropDownList).
        /// </summary>
        /// <param name="requestId">
        /// Pass requestId to get master request detailes
        /// </param>
        /// <returns>
        /// ItemCard model
        /// </returns>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public async Task<ActionResult> GetItemCardRequest(int requestId)
        {

            // Item drop-down for the issue form, limited to items that appear in the request's
            // details. The result is cached on the client for 60 seconds.
            var responseRequest = await _apiWorkFlowService.GetStoreTransactionRequestById(requestId);
            var request = responseRequest.Response;
            var ItemCardCodes = request.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation.Select(p => p.ItemCode).ToList();

            List<ItemCardModel> responses  =new List<ItemCardModel>();
            var responseItemCard = await _apiWorkFlowService.GetItemCard();
                  // Names are prefixed with the item serial, as "Serial - Name". The default unit
                  // is the card unit flagged IsDefault. A null ItemCardCode is matched as 0.
                  responses = (responseItemCard.Response.Where(p => ItemCardCodes.Contains(p.ItemCardCode ?? 0))
                .Select(s => new ItemCardModel
                {
                    ItemCardCode = s.ItemCardCode,
                    Name = s.ItemCardSerial + " - " + s.Name,
                    Arabic_Name = s.ItemCardSerial + " - " + s.Arabic_Name,
                    HaveExpireDate = s.HaveExpireDate,
                    DefaultItemUnitCode = s.ItemCardUnit.FirstOrDefault(p => p.IsDefault)
                        .ItemUnitCode
                }).ToList());

            
                return Json(responses, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Get Item Unit by item card.
        /// </summary>
        /// <param name="itemCardCode">
        /// Pass itemCardCode to get itemUnit
        /// </param>
        /// <param name="masterRequestCode">
        /// Pass requestId to get master request detailes
        /// </param>
        /// <returns>
        /// ItemCard model
        /// </returns>
        public async Task<ActionResult> GetItemUnitByCard(int? itemCardCode, int masterRequestCode)
        {
          
            // Units for the chosen card, cut down below to those the request lists for that item;
            // a null card code is sent to the API as 0.
            var response =await _apiWorkFlowService.GetItemUnitByCard(itemCardCode??0);
            
            
            var responseRquest = await _apiWorkFlowService.GetStoreTransactionRequestById(masterRequestCode);
            var masterRequest = responseRquest.Response;

            // Collects the unit codes that the request's detail lines use for this item.
            var itemUnitCodes = masterRequest.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation.Where(p => p.ItemCode == itemCardCode).Select(p=>p.ItemUnitCode).ToList();
            // Keeps only units that the request itself uses for the item, so the issued unit
            // matches a requested one.
            var dto = response.Response.Where(p=> itemUnitCodes.Contains(p.ItemUnitCode));
            
            return Json(dto, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
