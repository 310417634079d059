/*
 * Serves the supplier screens: the page, a Kendo grid data feed, an edit form, save and delete
 * posts, and several JSON lookups. Supplier data goes through the injected inventory API service,
 * whose responses carry a success flag, message and status code. A failed call becomes an error
 * result through ResponseFailedMessage, and an exception during save or delete is logged and
 * answered with a general error message. The chart-of-accounts reads instead query a repository
 * built per request from the base controller's connection string and current language. The Save
 * GET builds the model that the form later posts back to the Save POST.
 */
using BLL.Common;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.Common;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using Models.ERP.Resources.INV;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class SupplierController : BaseController
    {
        /// <summary>
        /// Injected API client for the supplier, supplier group and account-category reads and
        /// writes; it is set once in the constructor.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;
        public SupplierController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14061 })]
        public async Task<ActionResult> Index()
        {
            // A null Response falls back to an empty list, so the view always gets a list to
            // enumerate.
            var groupResponse = await _apiInventoryService.GetSupplierGroup();
            ViewBag.SupplierGroups = groupResponse.Response ?? new List<SupplierGroupModel>();
            return View();
        }
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14061 })]
        public async Task<ActionResult> Supplier_Read([DataSourceRequest] DataSourceRequest request, SupplierSearch searchModel)
        {
            // The Kendo grid request is converted to the API's paging request and stored on the
            // search model, so one object carries both the criteria and the paging. The paged
            // result is converted back to the grid's format below.
            searchModel.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);
            WebApiResponse<DALTATOArchitectureBase.Paging.PagingResult<SupplierModel>> response = await _apiInventoryService.GetSupplier(searchModel);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }

            return Json(ConvertPagingResultToDataSourceResult(response.Response), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// With an id, loads the existing supplier and stops with an error result if the lookup
        /// fails. Without one, starts a new active supplier pre-filled with the next serial number
        /// from the service. Ajax requests get the partial view and other requests get the full
        /// view.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14062, 14063 })]
        public async Task<ActionResult> Save(int? id)
        {
            SupplierModel model;
            if (id != null)
            {
                var response = await _apiInventoryService.GetSupplier((object)id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new SupplierModel();
                var response = await _apiInventoryService.GetNextSupplierSerialNo();
                model.SupplierSerial = response.Response;
                model.IsActive = true;
            }
            if (Request.IsAjaxRequest())
            {
                return PartialView(model);
            }
            return View(model);
        }
        /// <summary>
        /// Invalid model state returns the validation errors without calling the service. A
        /// non-null SupplierCode means an edit and a null one means an add. Any exception is logged
        /// and falls through to the general-error reply at the end.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14062, 14063, 14065 })]
        public async Task<ActionResult> Save(SupplierModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { Result = false, Message = GetModelError() });

            try
            {
                // RowType is set to 1 on every save, for adds and edits alike.
                model.RowType = 1;
                if (model.SupplierCode != null)
                {
                    // Each contact row is stamped with the supplier's code before the edit is
                    // sent. The ?? 0 only satisfies the nullable type, because this branch runs
                    // only when the code is non-null.
                    model.SupplierContactData.ForEach(x => x.SupplierCode = model.SupplierCode ?? 0);
                    var response = await _apiInventoryService.EditSupplier(model, model.SupplierCode);
                    return response.IsSucceded ? Json(new { Result = true, 
                        Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiInventoryService.AddSupplier(model);
                    return response.IsSucceded ? Json(new { Result = true,
                        Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Save Supplier Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Removes the supplier by id and answers with success, with the service's failure message,
        /// or, after a logged exception, with the general error.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14064 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                var response = await _apiInventoryService.RemoveSupplier(id);
                return response.IsSucceded ? Json(new
                {
                    Result = true,
                    Message = ValidationMessageRes.DeleteSuccess
                }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR, "Delete Supplier Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Returns the full supplier list as JSON and allows GET requests.
        /// </summary>
        public async Task<ActionResult> GetSupplier()
        {
            var response = await _apiInventoryService.GetSupplier();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetSupplierWithSerial()
        {
            var response = await _apiInventoryService.GetSupplier();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            // Builds copies that hold only the code and names prefixed with the serial. For serial
            // 15 and name Steel Works, Name becomes "15 - Steel Works", and Arabic_Name gets the
            // same prefix. All other fields stay at their defaults.
            var supList = response.Response.Select(s => new SupplierModel() { SupplierCode = s.SupplierCode, Name = s.SupplierSerial + " - " + s.Name, Arabic_Name = s.SupplierSerial + " - " + s.Arabic_Name }).ToList();
            return Json(supList, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Loads the tree one level at a time. An id of null or 0 loads the starting set through
        /// GetChartOfAccountByCode(2), and any other id loads that account's children.
        /// </summary>
        public ActionResult GetChartOfAccounts_Read([DataSourceRequest] DataSourceRequest request, int? id)
        {
            var service = new ChartOfAccountRepository(ConnectionString, CurrentLanguage);

            List<ChartOfAccountModel> data;
            if (id == 0 || id == null)
            {
                data = service.GetChartOfAccountByCode(2);
            }
            else
            {
                data = service.GetChartOfAccountByParent((int)id);
            }

            // The name follows the current language, and nodes at Level 4 report no children, so
            // the tree stops expanding there. expanded is true only when the cache holds a
            // non-empty int list under "ItemType{code}"; a missing entry yields null, and null > 0
            // is false.
            var sources = data.Select(tree => new TreeViewFolderModel
            {
                FolderName = CurrentLanguage == Languages.ar ? tree.Arabic_Name : tree.Name,
                ParentID = tree.IntMyFather,
                id = tree.IntAccountCode,
                hasChildren = tree.Level != 4,
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(string.Format("ItemType{0}", tree.IntAccountCode)) as List<int>)?.Count > 0
            }).ToList();

            return Json(sources, JsonRequestBehavior.AllowGet);
        }
        public ActionResult GetAccountNo()
        {
            // The account level comes from the InvSubAccountLevelNo config parameter.
            // Convert.ToInt16 throws if that value can't be converted to an Int16.
            var subAccountLevelNo = Convert.ToInt16(CommonHelper.GetConfigParameter("InvSubAccountLevelNo").ConfigValue);
            var service = new ChartOfAccountRepository(ConnectionString, CurrentLanguage);
            List<ChartOfAccountModel> data = service.GetChartOfAccount(subAccountLevelNo).ToList();
            return Json(data, JsonRequestBehavior.AllowGet);
        }
        public async Task<ActionResult> GetAccountsChartNotMainByCategoryCode()
        {
            // The category code is fixed at 1. Failures here are reported with the general ledger
            // resource type, not the inventory one.
            int categoryCode = 1;

            var response = await _apiInventoryService.GetAccountsChartNotMainByCategoryCode(categoryCode);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
