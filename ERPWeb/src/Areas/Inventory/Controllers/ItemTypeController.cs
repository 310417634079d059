/*
 * Serves a hierarchy of item types to tree views and to add, edit and delete forms. The read
 * actions fetch the whole list from the inventory API service, keep only the children of the
 * requested parent, and return them as TreeViewFolderModel JSON with the name in the current
 * language. SaveTreeViewState stores each node's expanded state in the application cache under
 * "ItemType" plus the node id. The read actions read that key back when they build each node.
 * Service failures are passed to ResponseFailedMessage, and exceptions in Save and Delete are
 * logged and turned into a general-error JSON reply.
 */
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using ERPWeb.Controllers;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemTypeController : BaseController
    {
        /// <summary>
        /// Injected API client used by every action except Index and SaveTreeViewState.
        /// </summary>
        readonly IServices.IApiInventoryService _apiInventoryService;
        public ItemTypeController(IServices.IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ERPSecurityPrivilegeIDs.ItemType })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ERPSecurityPrivilegeIDs.ItemType })]
        public async Task<ActionResult> ItemType_Read([DataSourceRequest] DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            // The full list comes back on every call and is filtered in memory, so expanding any
            // single node still downloads every item type.
            var types = await _apiInventoryService.GetItemType();

            var response = types;
            // A null id asks for the top level; top-level items are those whose ParentId is 0, the
            // value Save gives an item with no parent.
            if (id == null) { id = 0; }
            // Each node scans the full list for children and looks up its cache key for its
            // expanded state. For example, with A (code 1, parent 0) and B (code 2, parent 1), a
            // request with no id returns only A, with hasChildren true. The modification date
            // falls back to the creation date when the item was never modified.
            var models = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                FolderName = CurrentLanguage == Languages.ar ? tree.Arabic_Name : tree.Name,
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID = tree.ParentId,
                id = tree.ItemTypeCode,
                hasChildren = response.Response.Any(x => x.ParentId == tree.ItemTypeCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(string.Format("ItemType{0}", tree.ItemTypeCode)) as List<int>)?.Count > 0
            }).ToList();

            // With no sort value, or a value matching none of the four cases, the nodes keep the
            // order the service returned.
            if (sortFoldersBy.HasValue)
            {
                switch (sortFoldersBy.Value)
                {
                    case (int)SortFoldersByEnum.NameAscending:
                        models = models.OrderBy(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersByEnum.NameDescending:
                        models = models.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersByEnum.ModificationDateAscending:
                        models = models.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case (int)SortFoldersByEnum.ModificationDateDescending:
                        models = models.OrderByDescending(p => p.ModificationDate).ToList();
                        break;
                }
            }

            // Top-level nodes are forced open whatever the cache says. They appear only in a
            // request for parent 0, so a collapsed root is not remembered there.
            foreach (var m in models)
            {
                if (m.ParentID == 0)
                {
                    m.expanded = true;
                }
            }

            return Json(models, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Receives the expand or collapse toggle from the tree. HttpContext.Cache is shared by the
        /// whole application, so the stored state is the same for every user.
        /// </summary>
        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            // Must match the "ItemType{0}" format the read actions use to look the state up.
            var CacheKey = "ItemType" + id;

            // Each node gets its own cache key, so this list only ever holds that one id; a
            // non-empty list is what ItemType_Read checks to mark a node expanded.
            var status = HttpContext.Cache.Get(CacheKey) as List<int> ?? new List<int>();
            if (isExpand == true)
            {
                if (status.Contains(id) == false)
                {
                    status.Add(id);
                }
            }
            else
            {
                if (status.Contains(id) == true)
                {
                    status.Remove(id);
                }
            }

            // Remove before Insert so the one-day absolute expiry restarts on every toggle; after
            // a collapse an empty list is stored, which reads as collapsed.
            HttpContext.Cache.Remove(CacheKey);
            // The absolute expiry is one day from now in UTC, with no sliding window; once the
            // entry expires, the node reads as collapsed again.
            HttpContext.Cache.Insert(CacheKey, status, null, DateTime.UtcNow.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration);


            return Json(new { success = true }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ERPSecurityPrivilegeIDs.AddItemType, (int)ERPSecurityPrivilegeIDs.EditItemType })]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            // With an id, the existing item is loaded and any service failure is returned at once.
            // Without an id, a new item is placed under parentId, or under 0 when parentId is
            // null.
            ItemTypeModel model;
            if (id != null)
            {
                var result = await _apiInventoryService.GetItemType(id);
                if (!result.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
                }
                model = result.Response;
            }
            else
            {
                model = new ItemTypeModel();
                model.ParentId = parentId ?? 0;
            }
            // The flag depends on the parentId argument, not on the loaded model's ParentId. An
            // edit request that sends no parentId hides the same parts as a top-level item.
            if (parentId == null || parentId == 0)
            {
                ViewBag.HideForNodeBase = true;
            }
            ViewBag.ShowDataDiv = true;
            return PartialView("_ItemTypeData", model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ERPSecurityPrivilegeIDs.AddItemType, (int)ERPSecurityPrivilegeIDs.EditItemType, (int)ERPSecurityPrivilegeIDs.SaveItemType })]
        public async Task<ActionResult> Save(ItemTypeModel model)
        {
            // Validation errors go back as JSON with success false, and the service is not called.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, responseText = GetModelError() });
            }

            try
            {
                // A null parent is stored as 0 so that the item shows up in the top-level tree
                // query.
                if (model.ParentId == null) { model.ParentId = 0; }

                // A non-null ItemTypeCode marks an existing item and becomes the key for the edit;
                // a null code means a new item is added.
                if (model.ItemTypeCode != null)
                {
                  var response =  await _apiInventoryService.EditItemType(model, model.ItemTypeCode);
                    if (response.IsSucceded)
                    {
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }
                    else
                    {
                        return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                    }
                }
                else
                {

                    var response = await _apiInventoryService.AddItemType(model);
                    if (response.IsSucceded)
                    {
                        return Json(new { success = true, responseText = ValidationMessageRes.SaveSuccess });
                    }
                    else
                    {
                        return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                    }
                }
            }
            catch (Exception ex)
            {
                // After the exception is logged, control falls through to the general-error reply
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Item Type Error");
            }

            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)ERPSecurityPrivilegeIDs.DeleteItemType })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success is decided only by the service's IsSucceded; a failed delete returns the
                // service's own message and status code.
                var response = await _apiInventoryService.RemoveItemType(id);
               
                if (response.IsSucceded)
                {
                    return Json(new { success = true, responseText = ValidationMessageRes.DeleteSuccess });
                }
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Item Type Error");
            }
            return Json(new { success = false, responseText = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Returns the flat, unfiltered list of all item types, with no tree shaping.
        /// </summary>
        public async Task<ActionResult> GetItemType()
        {
            var response = await _apiInventoryService.GetItemType();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds nodes the same way as ItemType_Read but has no sort option, and top-level nodes
        /// are again forced open.
        /// </summary>
        public async Task<ActionResult> GetItemType_Read_DropDownTree(int? id)
        {
            var types = await _apiInventoryService.GetItemType();

            var response = types;
            if (id == null) { id = 0; }
            var models = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                FolderName = CurrentLanguage == Languages.ar ? tree.Arabic_Name : tree.Name,
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID = tree.ParentId,
                id = tree.ItemTypeCode,
                hasChildren = response.Response.Any(x => x.ParentId == tree.ItemTypeCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(string.Format("ItemType{0}", tree.ItemTypeCode)) as List<int>)?.Count > 0
            }).ToList();

            foreach (var m in models)
            {
                if (m.ParentID == 0)
                {
                    m.expanded = true;
                }
            }

            return Json(models, JsonRequestBehavior.AllowGet);
        }
    }
}
