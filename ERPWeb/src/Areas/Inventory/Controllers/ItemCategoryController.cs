/*
 * Provides the inventory item-category screens; each data action forwards to an inventory API
 * service and turns its reply into a view or JSON. Every API result is checked through IsSucceded.
 * A success returns its Response or a success message, and a failure goes through
 * ResponseFailedMessage with the API's message and status code. Grid reads convert the Kendo
 * request into a paging request and the paged result back. Adding and editing share the Save pair:
 * the GET form loads or creates the model, and the POST chooses add or edit by whether
 * ItemCategoryCode is set.
 */
using System;
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Areas.Inventory.IServices;
using Models.Base;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using BLL.Base;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemCategoryController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;

        public ItemCategoryController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        #region ItemCategory Views

        /// <summary>
        /// Access is checked by the permission attribute with the listed privilege IDs, not inside
        /// the method.
        /// </summary>
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14013 })]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region Item Category Lookup Methods

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14013 })]
        public async Task<ActionResult> ItemCategory_Read([DataSourceRequest] DataSourceRequest request, QuickSearchModel search)
        {
            // The Kendo request becomes the search model's PagingRequest before the call, and the
            // API's paging result is converted back into a grid result afterwards.
            search.PagingRequest = ConvertDataSourceRequestToPagingRequest(request);

            var apiResult = await _apiInventoryService.GetItemCategory_Read(search);
            return !apiResult.IsSucceded
                ? ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode)
                : Json(this.ConvertPagingResultToDataSourceResult(apiResult.Response), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Item Category Add & Edit

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14014, 14015 })]
        public async Task<ActionResult> Save(int? id)
        {
            ItemCategoryModel item;
            // A null id opens an empty model for adding. Otherwise the category is fetched, and an
            // API failure is returned in place of the form.
            if (id != null)
            {
                var apiResult = await _apiInventoryService.GetItemCategory(id);
                if (!apiResult.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);
                }

                item = apiResult.Response;
            }
            else
            {
                item = new ItemCategoryModel();
            }

            // Ajax requests get the partial view; other requests get the full page.
            if (Request.IsAjaxRequest())
            {
                return PartialView(item);
            }

            return View(item);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14014, 14015, 14017 })]
        public async Task<ActionResult> Save(ItemCategoryModel model)
        {
            // Validation errors are returned as a false Pair with GetModelError's text before any
            // API call is made.
            if (!ModelState.IsValid)
            {
                return Json(new Pair<bool, string>(false, GetModelError()));
            }

            try
            {
                // A set ItemCategoryCode marks an existing category, which is sent to the edit
                // call together with that code; a null code adds a new category.
                if (model.ItemCategoryCode != null)
                {
                    var apiResult = await _apiInventoryService.EditItemCategory(model, model.ItemCategoryCode);
                    return apiResult.IsSucceded
                        ? Json(new Pair<bool, string>(true, global::Models.Base.Resources.ValidationMessageRes.SaveSuccess))
                        : ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);
                }
                else
                {
                    var apiResult = await _apiInventoryService.AddItemCategory(model);
                    return apiResult.IsSucceded
                        ? Json(new Pair<bool, string>(true, global::Models.Base.Resources.ValidationMessageRes.SaveSuccess))
                        : ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either call are logged and fall through to the general-error
                // reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Save Item Category Error");
            }

            return Json(new Pair<bool, string>(false, global::Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        #endregion

        #region Item Category Delete

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14016 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Deletion goes by the numeric id. An exception is logged and answered with the
                // general-error Pair below.
                var apiResult = await _apiInventoryService.RemoveItemCategory(id);
                return apiResult.IsSucceded
                    ? Json(new Pair<bool, string>(true, global::Models.Base.Resources.ValidationMessageRes.DeleteSuccess))
                    : ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.ERROR, "Delete ItemCategory Error");
            }

            return Json(new Pair<bool, string>(false, global::Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        #endregion

        public async Task<ActionResult> GetItemCategory()
        {
            // Returns the whole category list as JSON with GET allowed and no paging; a failed API
            // call goes through ResponseFailedMessage.
            var apiResult = await _apiInventoryService.GetItemCategory();
            return !apiResult.IsSucceded
                ? ResponseFailedMessage<InventoryCommonRes>(apiResult.Message, apiResult.StatusCode)
                : Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
