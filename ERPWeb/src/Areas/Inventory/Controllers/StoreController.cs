/*
 * Serves the inventory store screens as an MVC controller over an API service. The tree reads
 * fetch the full flat store list and return only the children of one parent node, shaped for a
 * Kendo tree view, with names in the current language. Whether a node is expanded is kept in the
 * application cache: SaveTreeViewState writes it and the tree reads check it. Save prepares the
 * edit form on GET, and on POST either edits a store or, after a branch license check, adds one.
 * Delete and GetStore pass calls to the API and turn unsuccessful responses into failure messages.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.INV;
using Models.DALTATOWebClients;
using DALTATO.Integration.Dto;
using DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Caching;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class StoreController : BaseController
    {
        /// <summary>
        /// Set by the constructor. Every action that reads or changes stores goes through this
        /// client.
        /// </summary>
        private readonly IApiInventoryService _apiInventoryService;

        #region Constructors
        public StoreController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }
        #endregion Constructors

        #region Index

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14049 })]
        public ActionResult Index()
        {
            return View();
        }



        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14049 })]
        public async Task<ActionResult> Store_Read([DataSourceRequest]DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            List<TreeViewFolderModel> roots;
            WebApiResponse<IList<StoreModel>> response = await _apiInventoryService.GetStore();
            // Only a null Response list is checked here, and it yields an empty array, so the tree
            // shows nothing instead of failing.
            if (response.Response == null) { return Json(new List<TreeViewFolderModel>(), JsonRequestBehavior.AllowGet); }

            // Top-level stores carry ParentId 0, so a missing id is mapped to 0 to select them.
            if (!id.HasValue) { id = 0; }

            // hasChildren scans the whole list for a store whose ParentId equals this node's
            // StoreCode. expanded is true only when the cached list under "Store" plus the serial
            // has entries. A missing entry gives null through ?., and null > 0 is false.
            roots = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel()
            {
                FolderName = (CurrentLanguage == Languages.Arabic ? tree.Arabic_Name : tree.Name),
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID = tree.ParentId,
                id = tree.StoreCode,
                hasChildren = response.Response.Any(x => x.ParentId == tree.StoreCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get("Store" + tree.StoreSerial) as List<int>)?.Count > 0,
            }).ToList();



            if (sortFoldersBy != null && sortFoldersBy.HasValue)
            {
                // Sort codes: 1 is name ascending, 2 name descending, 3 modification date
                // ascending, 4 descending. Any other value keeps the API order.
                switch (sortFoldersBy.Value)
                {
                    case 1: roots = roots.OrderBy(p => p.FolderName).ToList(); break;
                    case 2: roots = roots.OrderByDescending(p => p.FolderName).ToList(); break;
                    case 3: roots = roots.OrderBy(p => p.ModificationDate).ToList(); break;
                    case 4: roots = roots.OrderByDescending(p => p.ModificationDate).ToList(); break;
                }
            }

            // Top-level nodes are always sent expanded, overriding any cached state.
            foreach (TreeViewFolderModel item in roots)
            {
                if (item.ParentID == 0)
                {
                    item.expanded = true;
                }
            }

            return Json(roots, JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Records whether a node is expanded. The key is built from the same id it stores, so the
        /// list holds at most that id. For example, expanding 7 gives "Store7" = [7], and
        /// collapsing leaves an empty list, which the reads treat as collapsed.
        /// </summary>
        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            string key = string.Format("Store{0}", id);
            List<int> existent_items = HttpContext.Cache.Get(key) as List<int> ?? new List<int>();
            if (isExpand)
            {
                if (!existent_items.Contains(id)) existent_items.Add(id);
            }
            else
            {
                if (existent_items.Contains(id))
                    existent_items.Remove(id);
            }
            // Remove followed by Insert replaces any existing entry. The entry expires one day
            // after now in UTC, with no sliding renewal, so the state lapses even if it is still
            // in use.
            HttpContext.Cache.Remove(key);
            HttpContext.Cache.Insert(key, existent_items, null, DateTime.UtcNow.AddDays(1)
                , Cache.NoSlidingExpiration);
            return Json(new { Success = true }, JsonRequestBehavior.AllowGet);
        }


        #endregion Index

        #region Save
        /// <summary>
        /// With an id, loads that store and returns the failure message if the call fails. Without
        /// one, builds a new store under parentId (0 when null) and takes its serial from the API's
        /// next-serial call for that parent.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14050, 14051 })]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            StoreModel model;
            if (id != null)
            {
                WebApiResponse<StoreModel> apiResult = await _apiInventoryService.GetStore(id);
                if (!apiResult.IsSucceded)
                    return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);

                model = apiResult.Response;
            }
            else
            {
                model = new StoreModel();
                model.ParentId = parentId ?? 0;
                WebApiResponse<string> response = await _apiInventoryService.GetNextStoreSerialNo(parentId);
                model.StoreSerial = response.Response;

            }
            // HideForNodeBase is set only when no parent id was passed or it is 0.
            if (parentId == 0 || parentId == null) { ViewBag.HideForNodeBase = true; }
            ViewBag.ShowDataDiv = true;
            return PartialView("_StoreData", model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14050, 14051, 14053 })]
        public async Task<ActionResult> Save(StoreModel model)
        {
            // Invalid input returns the model errors without calling the API.
            if (!ModelState.IsValid)
                return Json(new { Success = false, Message = GetModelError() });

            try
            {
                // Normalises a null parent to 0, the value the tree reads use for the top level.
                if (!model.ParentId.HasValue) model.ParentId = 0;
                // A StoreCode means an existing store, so it is edited. Without one, a new store
                // is added.
                if (model.StoreCode.HasValue)
                {
                    WebApiResponse<StoreModel> apiResponse = await _apiInventoryService.EditStore(model, model.StoreCode.Value);
                    if (!apiResponse.IsSucceded)
                        return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                    else
                        return Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }
                else
                {
                    // New stores are limited by the branch license: the current store count must
                    // stay below the licensed count plus any extra count. For example, with a
                    // count of 5, a license of 5 and no extra, 5 >= 5 rejects the add. With an
                    // extra of "2", 5 >= 7 is false and the add proceeds.
                    BranchLicenseSetupRepository blicrepo = new BranchLicenseSetupRepository(AppConnectionString);
                    var blic = blicrepo.GetBranchLicenseByClientCode(ClientCode, CommonHelper.SelectedBranch.BranchId.GetValueOrDefault(), true);
                    int InvStoreCount = blic.InvStoreCount;
                    int InventoryBranchCountLicense = Convert.ToInt32(blic.InventoryBranchCountLicense);
                    int innventoryAboveCount = 0;
                    // The extra count is parsed only when the string is non-empty; otherwise it
                    // stays 0.
                    if (!string.IsNullOrEmpty(blic.InventoryBranchCountAboveLicense))
                        innventoryAboveCount = Convert.ToInt32(blic.InventoryBranchCountAboveLicense);
                    if (InvStoreCount >= InventoryBranchCountLicense + innventoryAboveCount)
                    {
                        return Json(new { Success = false, Message = Models.ERP.Resources.INV.InventoryCommonRes.MsgYouReachedMaxAllowedStores });
                    }

                    WebApiResponse<StoreModel> apiResponse = await _apiInventoryService.AddStore(model);
                    if (!apiResponse.IsSucceded)
                        return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                    else
                        return Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess });
                }
            }
            catch (Exception ex)
            {
                // Any exception in the edit, add or license path is logged here and then falls
                // through to the general error reply.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Store Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });

        }
        #endregion Save

        #region Delete
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 14052 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // An unsuccessful API response returns its own message. Only an exception reaches
                // the general error reply below.
                WebApiResponse<bool> apiResponse = await _apiInventoryService.RemoveStore(id);
                if (!apiResponse.IsSucceded)
                    return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(apiResponse.Message, apiResponse.StatusCode);
                else
                    return Json(new { Success = true, Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess });


            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Delete Store Error");
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });

        }
        #endregion Delete


        #region operations

        /// <summary>
        /// Returns the whole flat store list, unlike the tree reads, which return a single level.
        /// </summary>
        public async Task<ActionResult> GetStore()
        {
            WebApiResponse<IList<StoreModel>> apiResult = await _apiInventoryService.GetStore();
            if (!apiResult.IsSucceded)
                return ResponseFailedMessage<Models.ERP.Resources.INV.InventoryCommonRes>(apiResult.Message, apiResult.StatusCode);
            return Json(apiResult.Response, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Reports

        public ActionResult StorReportDetails(int id)
        {
            // The id reaches the report view through ViewBag.Filter. AJAX requests get the partial
            // without a layout.
            ViewBag.Filter = id;

            if (Request.IsAjaxRequest())
                return PartialView("Report");
            else
                return View("Report");
        }

        #endregion

        #region GetTreeForDropDownList
        /// <summary>
        /// Works like Store_Read but offers no sort option, and each label starts with the serial:
        /// serial "01" with name "Main" becomes "01 - Main".
        /// </summary>
        public async Task<ActionResult> Store_ReadForDropDownTree([DataSourceRequest]DataSourceRequest request, int? id)
        {
            List<TreeViewFolderModel> roots;
            WebApiResponse<IList<StoreModel>> response = await _apiInventoryService.GetStore();
            if (response.Response == null) { return Json(new List<TreeViewFolderModel>(), JsonRequestBehavior.AllowGet); }

            if (!id.HasValue) { id = 0; }

            roots = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel()
            {
                FolderName = (tree.StoreSerial + " - " + (CurrentLanguage == Languages.Arabic ? tree.Arabic_Name : tree.Name)),
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID = tree.ParentId,
                id = tree.StoreCode,
                hasChildren = response.Response.Any(x => x.ParentId == tree.StoreCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get("Store" + tree.StoreSerial) as List<int>)?.Count > 0,
            }).ToList();


            // As in Store_Read, top-level nodes are sent expanded whatever the cache holds.
            foreach (TreeViewFolderModel item in roots)
            {
                if (item.ParentID == 0)
                {
                    item.expanded = true;
                }
            }

            return Json(roots, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }

}
