/*
 * Serves the cost center chart screens: a lazily loaded tree, the add/edit form and its save,
 * delete, and JSON lists, all through the general ledger API service injected in the constructor.
 * Each tree read pulls the whole chart from the API and keeps only the children of the requested
 * node, computing hasChildren from that same full list. Which nodes show as expanded is kept in
 * the application cache, one entry per node, written by SaveTreeViewState and read back by
 * CostCenterChart_Read. Saves choose edit or add by whether the posted model carries a code, and
 * results come back as JSON with a Result flag.
 */
using ERPWeb.Areas.GenerlLedger.IServices;
using ERPWeb.Controllers;
using ERPWeb.WebModels;
using Kendo.Mvc;
using Kendo.Mvc.UI;
using Models.AdminComm;
using Models.Base;
using Models.ERP.GL;
using Models.ERP.Resources;
using Models.ERP.Resources.GL;
using Models.Recruitment.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Caching;
using System.Web.Mvc;
using Resources = Models.Base.Resources;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class CostCenterChartController : BaseController
    {
        /// <summary>
        /// API client used by every action; it is set once in the constructor.
        /// </summary>
        readonly IApiGenerlLedgerService _apiService;

        public CostCenterChartController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.CostCenterChart })]
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Returns one level of the tree per call. With id null it returns the root nodes (ParentId
        /// null); otherwise it returns the direct children of id. The request parameter is not used
        /// for paging or filtering.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.CostCenterChart })]
        public async Task<ActionResult> CostCenterChart_Read([DataSourceRequest] DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            List<TreeViewFolderModel> result;

            var response = await _apiService.GetCostCenterChart();

            // Only a null list is checked here, not IsSucceded, so any outcome that leaves
            // Response null yields an empty tree instead of an error reply.
            if (response.Response == null)
            {
                return Json(new List<TreeViewFolderModel>(), JsonRequestBehavior.AllowGet);
            }

            // The label is the serial followed by the name in the current language, so SerialNo
            // "01" with Name "Cash" gives "01-Cash". ModificationDate falls back to CreationDate,
            // so nodes that were never edited still have a date to sort by. expanded is true when
            // SaveTreeViewState has left a cache entry for that node's code.
            result = response.Response
                    .Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
                    {
                        FolderName = CurrentLanguage == global::Models.Base.Languages.ar ? (tree.SerialNo + "-" + tree.Arabic_Name) : (tree.SerialNo + "-" + tree.Name),
                        ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                        ParentID = tree.ParentId,
                        IsMain = tree.IsMain,
                        id = tree.CostCenterChartCode,
                        hasChildren = response.Response.Any(x => x.ParentId == tree.CostCenterChartCode),
                        imageUrl = Url.Content($"~/Content/treeview/TreeIcon.png"),
                        expanded = HttpContext.Cache.Get($"CostCenterChart{tree.CostCenterChartCode}") != null,
                        IsAddAllowed = tree.IsAddAllowed
                    }).ToList();
           
            // Values 1 and 2 sort by label, which compares the serial prefix as text, so "10-..."
            // sorts before "2-..."; values 3 and 4 sort by date. Any other value keeps the order
            // the API returned.
            if (sortFoldersBy != null)
            {
                switch (sortFoldersBy)
                {
                    case 1:
                        result = result.OrderBy(p => p.FolderName).ToList();
                        break;
                    case 2:
                        result = result.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case 3:
                        result = result.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case 4:
                        result = result.OrderByDescending(p => p.ModificationDate).ToList();
                        break;
                }
            }

            // Root nodes are always marked expanded, whatever the cache holds, so the first level
            // is open when the tree is shown.
            foreach (var item in result)
            {
                if (!item.ParentID.HasValue)
                {
                    item.expanded = true;
                }
            }

            return Json(result, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Records the expanded flag for one node. The cache entry under CostCenterChart{id} holds
        /// a list that can only ever contain that id, so the presence of the entry alone means the
        /// node is expanded.
        /// </summary>
        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            var key = $"CostCenterChart{id}";
            var resultObj = HttpContext.Cache.Get(key);
            var ExpandArray = resultObj as List<int> ?? new List<int>();

            if (isExpand)
            {
                if (!ExpandArray.Contains(id))
                {
                    ExpandArray.Add(id);
                }
            }
            else
            {
                if (ExpandArray.Contains(id))
                {
                    ExpandArray.Remove(id);
                }
            }
            
            // Removing the entry first means a collapsed node, whose list is now empty, leaves no
            // entry behind. An expanded node is re-inserted with a one-day absolute expiry, after
            // which it reads as collapsed. HttpContext.Cache is application-wide, so every user of
            // the application sees this state.
            HttpContext.Cache.Remove(key);
            if (ExpandArray.Count > 0)
            {
                HttpContext.Cache.Insert(key, ExpandArray, null, DateTime.UtcNow.AddDays(1), Cache.NoSlidingExpiration);
            }

            return Json(new { Result = true }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the add/edit form. With id it loads the existing node; without id it asks the API
        /// for the next serial number under parentId.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddCostCenterChart, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.EditCostCenterChart })]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            CostCenterChartModel model;

            if (id != null)
            {
                var response = await _apiService.GetCostCenterChart(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                var response = await _apiService.GetNextCostCenterChartSerialNo(parentId);
                // If the serial request fails, a blank visible model is built with SerialNo set to
                // the response's message text.
                model = !response.IsSucceded
                    ? new CostCenterChartModel() { IsVisible = true, SerialNo = response.Message }
                    : response.Response;
            }

            // A parentId of 0 or null marks a top-level node, and the view is told so through
            // HideForNodeBase.
            if (parentId == 0 || parentId == null)
            {
                ViewBag.HideForNodeBase = true;
            }

            ViewBag.ShowDataDiv = true;

            return PartialView("_CostCenterChartData", model);
        }

        
        /// <summary>
        /// A null CostCenterChartCode means a new node to add; otherwise the API edits that code.
        /// Validation errors return before any API call, and thrown exceptions are logged, then
        /// fall through to the GeneralError reply.
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.AddCostCenterChart, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.EditCostCenterChart, (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.SaveCostCenterChart })]
        public async Task<ActionResult> Save(CostCenterChartModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Result = false, Message = GetModelError() });
            }

            try
            {
                if (model.CostCenterChartCode != null)
                {
                    var response = await _apiService.EditCostCenterChart(model, model.CostCenterChartCode);

                    return response.IsSucceded ?
                        Json(new { Result = true, Message = Resources.ValidationMessageRes.SaveSuccess }) :
                        ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }
                else
                {
                    var response = await _apiService.AddCostCenterChart(model);

                    return response.IsSucceded ?
                      Json(new { Result = true, Message = Resources.ValidationMessageRes.SaveSuccess }) :
                      ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                }

            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.E, "Save Cost Center Chart Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AdminCommenSecMenusAndPriv.SystemWhiteList.OEGeneralInformation.MenusAndPriv.DeleteCostCenterChart })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // API failures pass their message and status code to ResponseFailedMessage;
                // exceptions are logged and reach the generic error reply at the end.
                var response = await _apiService.RemoveCostCenterChart(id);

                return response.IsSucceded ?
                    Json(new { Result = true, Message = Resources.ValidationMessageRes.DeleteSuccess }) :
                    ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.E, "Delete Cost Center Chart Error", false);
            }

            return Json(new { Result = false, Message = Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Returns the full chart exactly as the API sends it, with no tree shaping.
        /// </summary>
        public async Task<ActionResult> GetCostCenterChart()
        {
            var response = await _apiService.GetCostCenterChart();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Does the same one-level lookup as CostCenterChart_Read, with these differences: it fails
        /// on an unsuccessful API call, it hides nodes whose IsVisible is false unless editMode is
        /// true, and it sets no expanded state, no IsMain and no sort.
        /// </summary>
        public async Task<ActionResult> GetCostCenterChartTree([DataSourceRequest] DataSourceRequest request, int? id, bool editMode = false)
        {
            List<TreeViewFolderModel> result;

            var response = await _apiService.GetCostCenterChart();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            if (response.Response == null)
            {
                return Json(new List<TreeViewFolderModel>(), JsonRequestBehavior.AllowGet);
            }

            result = response.Response
                    .Where(p => p.ParentId == id && (editMode || p.IsVisible)).Select(tree => new TreeViewFolderModel
                    {
                        FolderName = CurrentLanguage == global::Models.Base.Languages.ar ? (tree.SerialNo + "-" + tree.Arabic_Name) : (tree.SerialNo + "-" + tree.Name),
                        ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                        ParentID = tree.ParentId,
                        id = tree.CostCenterChartCode,
                        hasChildren = response.Response.Any(x => x.ParentId == tree.CostCenterChartCode),
                        imageUrl = Url.Content($"~/Content/treeview/TreeIcon.png"),
                        IsAddAllowed = tree.IsAddAllowed
                    }).ToList();

            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Passes the API's list of non-main nodes straight through as JSON.
        /// </summary>
        public async Task<ActionResult> GetCostCenterChartsNotMain()
        {
            var response = await _apiService.GetCostCenterChartsNotMain();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
