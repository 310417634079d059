/*
 * Controller for requisition form workflow requests. It lists, opens, saves, deletes and cancels
 * these requests through the workflow API service. The detail lines of the request being edited
 * are kept between calls in a TempData dictionary keyed by item code. Opening a request (GET Save
 * or Details) loads its lines into that dictionary, the grid actions at the end add, remove and
 * read lines in it, and the POST Save checks those lines and sends them with the posted master
 * model. A successful add, delete or cancel is followed by a StartWorkFlowHub call for this
 * request type.
 */
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.ApiDto;
using Models.WorkFlow.Resources;
using DALTATOArchitectureBase.Paging;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using CommonFunctionRepository = BLL.WorkFlow.CommonRepository;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class RequisitionFormRequestController : WorkFlowBaseController
    {
        #region Requisition Form Request Details List
        /// <summary>
        /// Detail lines of the request being edited, keyed by ItemCode so each item appears at most
        /// once. The getter uses Peek, so reading does not mark the entry for removal from
        /// TempData. When no entry exists it returns a new empty dictionary that is not stored, so
        /// code that adds to it must assign the result back through the setter.
        /// </summary>
        private Dictionary<int, StoreTransactionRequestsDetailsModel> RequisitionFormRequestsDetailsList
        {
            get { return TempData.Peek("RequisitionFormRequestsDetailsList") as Dictionary<int, StoreTransactionRequestsDetailsModel> ?? new Dictionary<int, StoreTransactionRequestsDetailsModel>(); }
            set { TempData["RequisitionFormRequestsDetailsList"] = value; }
        }

        #endregion
        /// <summary>
        /// The enum form is passed to StartWorkFlowHub; the int form below is used for API
        /// searches, headers and the saved RequestTypeCode.
        /// </summary>
        private const RequestType RequestTypeEnum = RequestType.RequisitionFormRequest;
        private readonly IApiWorkFlowService _apiWorkFlowService;

        private const int RequestTypeInt = (int)RequestType.RequisitionFormRequest;
        public RequisitionFormRequestController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
           
            // Header data built from this request type is set on the service's integration manager
            // in the constructor, before any action makes an API call.
            _apiWorkFlowService._integrationManager.HeaderData = HeaderData.CreateHeaderData(RequestTypeInt);
        }
        /// <summary>
        /// Rebuilds the dictionary from a loaded request's lines. It clears the stored list, fills
        /// in localized item and unit names from the common repository, then keys the lines by
        /// ItemCode. The unit is looked up from the item's own UnitCode, which becomes 0 when null.
        /// </summary>
        private void FillRequisitionFormRequestsDetailsList(List<StoreTransactionRequestsDetailsModel> list)
        {
            RequisitionFormRequestsDetailsList = null;
            var commonService = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            list.ForEach(p =>
            {
                // Drops each line's navigation back to its master request, so the stored lines
                // carry only their own data.
                p.WF_StoreTransactionRequests = null;
                var item = commonService.GetItem(p.ItemCode);
                var unit = commonService.GetAllUnits(item.UnitCode.GetValueOrDefault());
                p.ItemName = CurrentLanguage == Languages.Arabic ? item.Arabic_Name : item.Name;
                p.UnitName = CurrentLanguage == Languages.Arabic ? unit.Arabic_Name : unit.Name;
            });
            // ToDictionary throws if two loaded lines share an ItemCode.
            RequisitionFormRequestsDetailsList = list.ToDictionary(p => p.ItemCode, p => p);
        }
        #region Requisition Form Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.RequisitionFormRequest })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
		/// <summary>
		/// Whatever the client sends, the search is limited to the current user and this request
		/// type. MainType defaults to 0 when it is missing. Kendo paging is converted to the API's
		/// paging format and the API result is converted back for the grid.
		/// </summary>
		public async Task<ActionResult> RequisitionFormRequest_Read([DataSourceRequest] DataSourceRequest request, RequestSearch searchModel)
        {
           
            searchModel.SrchUserId = CurrentUser.UserCode;
         
            searchModel.SrchMainType = searchModel.SrchMainType ?? 0;
            searchModel.SrchRequestType = RequestTypeInt;
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            var response = await _apiWorkFlowService.GetStoreTransactionRequestSearch(searchModel);
            var result = response.Response;
            return Json(ConvertPagingResultToDataSourceResult(result), JsonRequestBehavior.AllowGet);

           
        }
        #endregion

        #region RequisitionForm Request (Save, Cancel, Delete)
        public async Task<ActionResult> Save(int? id)
        {
            // A null id opens a new request and needs the view privilege; an id opens an existing
            // request and needs the edit privilege.
            if (!CommonHelper.CheckAuthorization(id == null ? SecurityPrivilegeIDs.RequisitionFormRequest_View : SecurityPrivilegeIDs.RequisitionFormRequest_Edit))
            {
                return View(UnAuthorized);
            }
            var cDate = GetClientDateTime(DateTime.UtcNow);
            ApiMasterRequestsModel model;
            if (id != null)
            {
                var res = await _apiWorkFlowService.GetStoreTransactionRequestById(id.Value);
                model = res.Response;
                // Loading the form for an existing request replaces the TempData lines with that
                // request's own lines.
                FillRequisitionFormRequestsDetailsList(model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation);

                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = cDate;
                model.ModificationDateHijri = DateUtilities.ConvertDateToHijri(cDate);

                var resp = await _apiWorkFlowService.GetStoreTransactionRequestDetails(id.Value);

                var checkModel = resp.Response;

                // The request is read-only when it has any approval, when its MainType is not 0,
                // or when someone other than its creator opens it. For example, a request created
                // by user 5 and opened by user 7 gets CantEdit even with no approvals.
                if ((checkModel.HaveAnyApproval == true) || (checkModel.MainType != 0) || (checkModel.CreatedBy != CurrentUser.UserCode))
                {
                    model.CantEdit = true;
                }
            }
            else
            {
                // A new request starts with MainType 0 and DepartmentApproval 0. Creation and
                // request dates use the client's local time, each with a Hijri copy.
                model = new ApiMasterRequestsModel
                {
                    MainType = 0,
                    DepartmentApproval = 0,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = cDate,
                    CreationDateHijri = DateUtilities.ConvertDateToHijri(cDate),
                    RequestDate = cDate,
                    RequestDateHijri = DateUtilities.ConvertDateToHijri(cDate)
                };
                // The track is looked up only for users linked to an employee. If the API returns
                // no track, TrackName and TrackCode stay unset; a null TrackId becomes 0.
                if (CurrentUser.EmployeeCode != null)
                {
                    var response = await _apiWorkFlowService.GetEmployeeTrack(CurrentUser.EmployeeCode.Value, RequestTypeInt, false);
                    if (response.Response != null)
                    {
                        model.TrackName = response.Response.TrackName;
                        model.TrackCode = response.Response.TrackId.GetValueOrDefault();
                    }
                }




            }

            return PartialView(model);
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.RequisitionFormRequest_Save })]
        [HttpPost]
        public async Task<ActionResult> Save(ApiMasterRequestsModel model)
        {
            if (model.MasterRequestCode != null)
            {
                // The same three edit conditions as in the GET Save are checked again, against the
                // stored request, before anything is saved.
                var res = await _apiWorkFlowService.GetStoreTransactionRequestDetails(model.MasterRequestCode.Value);

                var checkModel = res.Response;

                if ((checkModel.HaveAnyApproval == true) || (checkModel.MainType != 0) || (checkModel.CreatedBy != CurrentUser.UserCode))
                {
                    return Json(new g<bool, string>(false, Models.WorkFlow.Resources.WFCommonRes.MsgCantEditRequestHaveAction));
                }
            }
            // The ProvideWorkflowAtAnyTime flag is taken from the current user's privilege, not
            // from the posted form.
            model.ProvideWorkflowAtAnyTime = CheckAuthorization(SecurityPrivilegeIDs.ProvideWorkflowAtAnyTime);
            if (!ModelState.IsValid)
            {
                return Json(new g<bool, string>(false, GetModelError()));
            }

            // Checks the TempData lines, not lines in the posted model. Any quantity of zero or
            // less fails the save. An empty list passes this check.
            if (RequisitionFormRequestsDetailsList.Select(p => p.Value).Any(p => p.Quantity <= 0))
            {
                return Json(new g<bool, string>(false, RequisitionFormRequestRes.MsgNotAllowedToAddItemsWithMinusQuantity));
            }


            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);
            // The repository compares the requested quantities with the balances of the posted
            // store. A non-empty result names the mismatches and is inserted into the resource
            // message.
            var message = commonServices.GetItemsNotMatchQuantity(model.StoreTransactionRequestNavigations.StoreCode, RequisitionFormRequestsDetailsList.Select(p => p.Value));
            if (!string.IsNullOrEmpty(message))
            {
                message = string.Format(RequisitionFormRequestRes.MsgRequestedQuantitiesNotMatchBalances, message);
                return Json(new g<bool, string>(false, message));
            }



            // The posted model's lines are replaced by the dictionary contents, so lines added
            // through the grid actions are the ones that get saved.
            model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation = RequisitionFormRequestsDetailsList.Select(p => p.Value).ToList();

            var isAdd = model.MasterRequestCode == null;
            // On edit, every line is stamped with the existing master code before sending.
            if (!isAdd)
                model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation.ForEach(p => p.MasterRequestCode = model.MasterRequestCode.Value);


            if (!await SaveRequisitionFormRequest(model))
                return Json(new g<bool, string>(false, ValidationMessageRes.SaveFailed));

            // The hub is started only for a new request; a successful edit does not start it.
            if (isAdd)
                StartWorkFlowHub(RequestTypeEnum);


            return Json(new g<bool, string>(true, ValidationMessageRes.SaveSuccessWithSendingEmail));
        }
        /// <summary>
        /// Sets the request type and copies MasterRequestCode onto the navigation object, using 0
        /// for a new request. It calls Edit when a code exists and Add otherwise. An API failure or
        /// any exception results in false, and the exception is logged.
        /// </summary>
        private async Task<bool> SaveRequisitionFormRequest(ApiMasterRequestsModel model)
        {
            try
            {
                var response = new WebApiResponse<int>();
                model.RequestTypeCode = RequestTypeInt;
                 
                model.StoreTransactionRequestNavigations.MasterRequestCode = model.MasterRequestCode.GetValueOrDefault();
                if (model.MasterRequestCode != null)
                {
                  
                    response = await _apiWorkFlowService.EditStoreTransactionRequest(model);
                }
                else
                {
                    response = await _apiWorkFlowService.AddStoreTransactionRequest(model);
                }

                return response.IsSucceded ? true : false;
            }
            catch (Exception e)
            {
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save RequisitionForm Request Error");
                return false;
            }
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.RequisitionFormRequest_Delete })]
        public async Task<ActionResult> Delete(int id)
        {
            // Status is true only when the API reports success. An exception is logged and gives
            // the general error message instead of the delete-failed message.
            bool status;
            string message;
            try
            {
                var response = await _apiWorkFlowService.DeleteStoreTransactionRequest(id);
                if (response.IsSucceded)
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
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete RequisitionForm Request Error");
            }
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }

            return Json(new g<bool, string>(status, message));
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDs.RequisitionFormRequest_Cancel })]
        public async Task<ActionResult> Cancel(int id)
        {

            // If CancelRequest returns without success and without throwing, status stays false
            // and the message stays empty.
            bool status = false;
            string message = string.Empty;

            GetClientDateTime(DateTime.UtcNow);
            try
            {

                // The request is loaded without its signatures and passed whole to CancelRequest.
                var trasactionResponse = await _apiWorkFlowService.GetStoreTransactionRequestWithOutSigById(id);
                var transaction = trasactionResponse.Response;
                var response = await _apiWorkFlowService.CancelRequest(transaction);
                if (response.IsSucceded)
                {
                    message = WFCommonRes.RequestCancelSaveSuccessWithSendingEmail;
                    status = true;
                }
            }
            catch (Exception e)
            {
                status = false;
                message = ValidationMessageRes.GeneralError;
                BLL.Base.LogInterface.WriteLog(e.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Cancel Requisition Form Request Error");
            }
            if (status)
            {
                StartWorkFlowHub(RequestTypeEnum);
            }



            return Json(new g<bool, string>(status, message));
        }
        #endregion

        #region RequisitionForm Request (Details)

        public async Task<ActionResult> RequisitionFormRequestSignatures(int id)
        {
            var response = await _apiWorkFlowService.GetStoreTransactionRequestsSignatures(id);
            return PartialView(response.Response);
        }
        /// <summary>
        /// Shows a request read-only and loads its lines into TempData, so the details grid reads
        /// the same dictionary as the edit form.
        /// </summary>
        public async Task<ActionResult> Details(int id)
        {
            var response = await _apiWorkFlowService.GetStoreTransactionRequestById(id);
            ApiMasterRequestsModel model = response.Response;


            // For a request with MainType above 0, the lines shown are the parent request's lines;
            // the parent navigation is then removed from the model.
            if (model !=null && model.MainType > 0)
            {
                model.StoreTransactionRequestNavigations = model.ParentRequestNavigation.StoreTransactionRequestNavigations;
                model.ParentRequestNavigation = null;
            }

            FillRequisitionFormRequestsDetailsList(model.StoreTransactionRequestNavigations.StoreTransactionRequestsDetailsNavigation);

            SecurityUserRepository security = new SecurityUserRepository(ConnectionString, CurrentLanguage);

            // Users for the current user's location come from FindUsersByGroup with the current
            // user code; the view receives them through ViewBag.
            ViewBag.SecurityUsers = security.FindUsersByGroup((int)CurrentUser.LocationCode, CurrentUser.UserCode);




            return PartialView(model);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The helper lookups below each create a repository for the current language and return
        /// its result as JSON. AllowGet lets the view fetch them with GET.
        /// </summary>
        public JsonResult GetCustomers()
        {
            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            var list = commonServices.GetCustomers();

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetStores()
        {
            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            var list = commonServices.GetStores();

            return Json(list, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUnits(int? itemCode = null)
        {
            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            var list = commonServices.GetUnits(itemCode);

            return Json(list, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Returns only the items of the given store, so the item choices follow the store selected
        /// on the form.
        /// </summary>
        public JsonResult GetItems(int storeCode)
        {
            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            var list = commonServices.GetItemsByStoreCode(storeCode);



            return Json(list, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Adding an item that is already listed overwrites its cost with the new one and adds to
        /// its quantity; unitCode is then ignored. For example, item 10 with quantity 2, added
        /// again with qty 3 and cost 4.5, becomes quantity 5 at cost 4.5. A new item takes its name
        /// and number from the repository, and qty is converted from double to decimal.
        /// </summary>
        public JsonResult AddRequisitionFormRequestDetails(int itemCode, double qty, double cost, int unitCode)
        {
            var commonServices = new CommonFunctionRepository(ConnectionString, CurrentLanguage);

            if (RequisitionFormRequestsDetailsList.ContainsKey(itemCode))
            {
                RequisitionFormRequestsDetailsList[itemCode].AverageCost = cost;
                RequisitionFormRequestsDetailsList[itemCode].Quantity += (decimal)qty;
            }
            else
            {
                var model = commonServices.GetItem(itemCode);
                var unit = commonServices.GetAllUnits(unitCode);

                var list = RequisitionFormRequestsDetailsList;
                var dic = list;
                var value = itemCode;
                var data = new StoreTransactionRequestsDetailsModel
                {
                    ItemCode = model.ItemCode,
                    ItemName = ViewBag.IsRTL ? model.Arabic_Name : model.Name,
                    UnitName = ViewBag.IsRTL ? unit.Arabic_Name : unit.Name,
                    Quantity = (decimal)qty,
                    AverageCost = cost,
                    ItemNumber = model.ItemNumber

                };

                dic.Add(value, data);
                // The dictionary is assigned back through the setter so a newly created one is
                // stored in TempData.
                RequisitionFormRequestsDetailsList = list;


            }
            return Json(true, JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// Removing an item that is not in the list does nothing and still returns true.
        /// </summary>
        public JsonResult RemoveRequisitionFormRequestDetails(int itemCode)
        {
            if (RequisitionFormRequestsDetailsList.ContainsKey(itemCode))
            {

                RequisitionFormRequestsDetailsList.Remove(itemCode);

            }
            return Json(true, JsonRequestBehavior.AllowGet);
        }
        public ActionResult RequisitionFormRequestDetails_Read([DataSourceRequest] DataSourceRequest request)
        {
            // The whole list is given to Kendo's ToDataSourceResult, which applies the grid's
            // paging, sorting and filtering in memory.
            return Json(RequisitionFormRequestsDetailsList.Select(p => p.Value).ToList().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion


    }
}
