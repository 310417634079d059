/*
 * Serves the inventory item-group hierarchy to Kendo tree views and edit forms, and gets all of
 * its data from IApiInventoryService. Tree reads fetch the whole flat group list once per request
 * and return only the children of the requested parent. hasChildren is worked out from the same
 * list, so the client can load deeper levels one at a time. Node expansion is kept in the
 * application cache under keys of the form ItemGroup{code}: SaveTreeViewState writes it, and it is
 * read back when nodes are built. Save and Delete pass changes to the service and answer with an
 * ajaxResult JSON payload; any exception is logged and a general error is returned instead.
 */
using BLL.Base;
using BLL.Logging;
using ERPWeb.Controllers;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using Models.Logging.Entities;
using System.Web.Mvc;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ItemGroupController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;

        public ItemGroupController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        // GET: /Inventory/ItemGroup/
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.ItemGroup })]
        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.ItemGroup })]
        public async Task<ActionResult> ItemGroup_Read([DataSourceRequest] DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            // The full group list is fetched on every call; filtering down to one level happens
            // here, not in the service.
            WebApiResponse<IList<ItemGroupModel>> result = await _apiInventoryService.GetItemGroup();

            // A missing id means the tree's first request, so 0 selects the top-level groups,
            // which the POST Save stores with ParentId 0. A group whose ParentId is null matches
            // no request, since id is never null past this point.
            if (!id.HasValue)
            {
                id = 0;
            }

            // Only direct children of id are returned. hasChildren scans the same full list, so a
            // node with code 5 shows an expander when any group has ParentId 5. Groups never
            // edited take CreationDate as ModificationDate, so date sorting orders them by
            // creation. expanded is true when a cache entry exists for that node's code.
            List<TreeViewFolderModel> response = result.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                FolderName = (CurrentLanguage == Languages.Arabic) ? tree.Arabic_Name : tree.Name,
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID = tree.ParentId,
                id = tree.ItemGroupCode,
                hasChildren = result.Response.Any(x => x.ParentId == tree.ItemGroupCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(string.Format("ItemGroup{0}", tree.ItemGroupCode)) != null)
            }).ToList();

            // Unknown sortFoldersBy values fall to the default case and keep the order the service
            // returned.
            if (sortFoldersBy.HasValue)
            {
                switch (sortFoldersBy)
                {
                    case (int)SortFoldersByKey.NameAscending:
                        response = response.OrderBy(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersByKey.NameDescending:
                        response = response.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case (int)SortFoldersByKey.LastModificationAscending:
                        response = response.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case (int)SortFoldersByKey.LastModificationDescending:
                        response = response.OrderByDescending(p => p.ModificationDate).ToList();
                        break;
                    default:
                        break;
                }
            }

            // Top-level nodes are always sent expanded, whatever the cache holds for them.
            foreach (TreeViewFolderModel tree in response)
            {
                if (tree.ParentID == 0)
                {
                    tree.expanded = true;
                }
            }

            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Records one node's expand or collapse from the client. Each node has its own cache entry
        /// holding a list of ints. The entry exists only while its list is non-empty, and that
        /// presence is what the tree reads test for.
        /// </summary>
        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            var key = string.Format("ItemGroup{0}", id);
            var expandedNodes = (HttpContext.Cache.Get(key) as List<int>) ?? new List<int>();

            if (isExpand)
            {
                if (!expandedNodes.Contains(id)) expandedNodes.Add(id);
            }
            else
                if (expandedNodes.Contains(id)) expandedNodes.Remove(id);

            // The old entry is removed before any reinsert, so a collapse leaves no key behind. An
            // expanded node's entry expires one day after its last change, on an absolute rather
            // than sliding timeout.
            HttpContext.Cache.Remove(key);
            if (expandedNodes.Count > 0)
                HttpContext.Cache.Insert(key, expandedNodes, null, System.DateTime.UtcNow.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration);


            return this.Json(new ajaxResult<bool>(true), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the _ItemGroupData form. It loads the group when id is given; otherwise it
        /// starts a new group under parentId, or under 0 when no parentId is passed.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemGroup, (int)InventoryPrivilegeKey.EditItemGroup })]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            ItemGroupModel model;
            if (id.HasValue)
            {
                WebApiResponse<ItemGroupModel> response = await _apiInventoryService.GetItemGroup(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
                model = response.Response;
            }
            else
            {
                model = new ItemGroupModel
                {
                    ParentId = parentId.GetValueOrDefault()
                };
            }
            // HideForNodeBase marks a top-level form, that is, parentId is 0 or absent. On an edit
            // call this depends only on the parentId argument, not on the loaded group's own
            // parent.
            if ((parentId == 0) || (!parentId.HasValue))
            {
                ViewBag.HideForNodeBase = true;
            }
            ViewBag.ShowDataDiv = true;
            return PartialView("_ItemGroupData", model);
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.AddItemGroup, (int)InventoryPrivilegeKey.EditItemGroup, (int)InventoryPrivilegeKey.ChangeHierarchy })]
        public async Task<ActionResult> Save(ItemGroupModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new ajaxResult<bool, string>(false, GetModelError()));
            }

            try
            {
                // A missing parent is stored as 0, the value the tree reads use for the top level.
                if (!model.ParentId.HasValue)
                    model.ParentId = 0;

                // A present ItemGroupCode means an existing group, which is edited; otherwise a
                // new group is added. Service failures come back through ResponseFailedMessage
                // rather than the generic error.
                if (model.ItemGroupCode.HasValue)
                {
                    WebApiResponse<ItemGroupModel> response = await _apiInventoryService.EditItemGroup(model, model.ItemGroupCode);
                    return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }

                else
                {
                    WebApiResponse<ItemGroupModel> response = await _apiInventoryService.AddItemGroup(model);
                    return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.SaveSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);
                }
            }
            catch (System.Exception ex)
            {
                // The exception is logged and control falls through to the general error result
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Item Category Error");
            }

            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));

        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)InventoryPrivilegeKey.DeleteItemGroup })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                WebApiResponse<bool> response = await _apiInventoryService.RemoveItemGroup(id);
                return response.IsSucceded ? Json(new ajaxResult<bool, string>(true, ValidationMessageRes.DeleteSuccess)) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            }
            catch (System.Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Item Group Error");
            }

            return Json(new ajaxResult<bool, string>(false, ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Returns the whole flat group list, unfiltered, or the service's failure message.
        /// </summary>
        public async Task<ActionResult> GetItemGroup()
        {
            WebApiResponse<IList<ItemGroupModel>> result = await _apiInventoryService.GetItemGroup();
            if (!result.IsSucceded)
            {
                return ResponseFailedMessage<InventoryCommonRes>(result.Message, result.StatusCode);
            }
            return Json(result.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the same level-by-level nodes as ItemGroup_Read for a drop-down tree, with the
        /// same cache-based expansion and forced top-level expansion, but with no sort option.
        /// </summary>
        public async Task<ActionResult> GetItemGroup_DropDownTree(int? id)
        {
            WebApiResponse<IList<ItemGroupModel>> result = await _apiInventoryService.GetItemGroup();

            if (!id.HasValue)
            {
                id = 0;
            }

            List<TreeViewFolderModel> response = result.Response.Where(p => p.ParentId == id)
                                                                .Select(tree => new TreeViewFolderModel
                                                                {
                                                                    FolderName = (CurrentLanguage == Languages.Arabic) ? tree.Arabic_Name : tree.Name,
                                                                    ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                                                                    ParentID = tree.ParentId,
                                                                    id = tree.ItemGroupCode,
                                                                    hasChildren = result.Response.Any(x => x.ParentId == tree.ItemGroupCode),
                                                                    imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                                                                    expanded = (HttpContext.Cache.Get(string.Format("ItemGroup{0}", tree.ItemGroupCode)) != null)
                                                                })
                                                                .ToList();

            foreach (TreeViewFolderModel tree in response)
            {
                if (tree.ParentID == 0)
                {
                    tree.expanded = true;
                }
            }

            return Json(response, JsonRequestBehavior.AllowGet);
        }
    }
}
