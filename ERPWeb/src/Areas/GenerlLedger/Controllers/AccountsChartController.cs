/*
 * Serves the chart of accounts to the General Ledger screens and hands all reads and writes to the
 * injected ledger API service. The tree view loads one level at a time: AccountsChart_Read returns
 * the children of one parent as Kendo tree nodes, and it reads each node's expanded flag from
 * entries in HttpContext.Cache that SaveTreeViewState writes. The edit form comes from the GET
 * Save as a partial view, and the POST Save then adds or edits the account. The remaining actions
 * return API lists as JSON, and every API failure goes through ResponseFailedMessage with the
 * API's message and status code.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Kendo.Mvc.UI;
using Models.Base;
using Models.ERP.GL;
using Models.ERP.Resources.GL;
using System.Web;
using System.Web.Mvc;
using System.Threading.Tasks;
using DALTATO.Integration;
using System;
using ERPWeb.Controllers;
using Models.Base.Resources;
using ERPWeb.Areas.GenerlLedger.IServices;
using DALTATO.Integration.Dto;
namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    /// <summary>
    /// Each action depends on the API result's IsSucceded flag. When a call fails, the action
    /// returns a failure payload, so nothing is thrown to the client.
    /// </summary>
    public class AccountsChartController : BaseController
    {

        /// <summary>
        /// This field is the only data source used here. No account data is held in the controller
        /// between requests.
        /// </summary>
        private readonly IApiGenerlLedgerService _apiService;

        public AccountsChartController(IApiGenerlLedgerService apiGenerlLedgerService)
        {
            _apiService = apiGenerlLedgerService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23009 })]

        public ActionResult Index()
        {
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23009 })]
        public async Task<ActionResult> AccountsChart_Read([DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request, int? id, int? sortFoldersBy)
        {
            List<TreeViewFolderModel> treeView;

            // The full chart is fetched on every expand, and the filter below then picks one level
            // from it.
            var response = await _apiService.GetAccountsChart();

            // Only a null Response is checked here. In that case the tree gets an empty level and
            // no error message.
            if (response.Response is null)
            {
                return Json(new List<TreeViewFolderModel>(), JsonRequestBehavior.AllowGet);
            }
            // A null id selects nodes whose ParentId is null, which are the roots. FolderName is
            // the serial number, two spaces, then the name in the current language, so serial 1101
            // named Cash gives "1101  Cash". The date falls back to CreationDate when the account
            // has never been modified. hasChildren scans the whole list once per node. expanded is
            // true only when the cache list for this node is non-empty.
            treeView = response.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                FolderName = tree.SerialNo + "  " + (CurrentLanguage == Languages.English ? tree.Name : tree.Arabic_Name),
                ModificationDate = tree.Audit.ModificationDate ?? tree.Audit.CreationDate,
                ParentID= tree.ParentId==null? 0: tree.ParentId,
                IsMain = tree.IsMain,
                id = tree.AccountsChartCode,
                hasChildren = response.Response.Any(x => x.ParentId == tree.AccountsChartCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = (HttpContext.Cache.Get(String.Format("AccountsChart{0}", tree.AccountsChartCode)) as List<int>)?.Count > 0,
                IsAddAllowed = tree.IsAddAllowed
            }).ToList();

            // Codes 1 and 2 sort by name ascending and descending, and codes 3 and 4 do the same
            // by date. Any other value keeps the API's order. Because FolderName starts with the
            // serial number, name sorting is string sorting, so "10" comes before "9".
            if (sortFoldersBy.HasValue)
            {
                switch (sortFoldersBy)
                {
                    case 1:
                        treeView = treeView.OrderBy(p => p.FolderName).ToList();
                        break;
                    case 2:
                        treeView = treeView.OrderByDescending(p => p.FolderName).ToList();
                        break;
                    case 3:
                        treeView = treeView.OrderBy(p => p.ModificationDate).ToList();
                        break;
                    case 4:
                        treeView = treeView.OrderByDescending(p => p.ModificationDate).ToList();
                        break;
                }
            }
            // Nodes with ParentID 0, including those mapped from a null ParentId, are forced open
            // whatever the cache says.
            foreach (TreeViewFolderModel item in treeView)
            {
                if (item.ParentID == 0)
                {
                    item.expanded = true;
                }
            }
            return Json(treeView, JsonRequestBehavior.AllowGet);
        }

        public ActionResult SaveTreeViewState(int id, bool isExpand)
        {
            // The key holds the node's own id, so the list stored under it only ever contains that
            // one id. A non-empty list is what AccountsChart_Read treats as expanded.
            var key = String.Format("AccountsChart{0}", id);
            // HttpContext.Cache is shared by the whole application, so this state is seen by all
            // users rather than by one session.
            var cachedList = HttpContext.Cache.Get(key) as List<int> ?? new List<int>();
            if (isExpand)
            {
                if (!cachedList.Contains(id))
                {
                    cachedList.Add(id);
                }
            }
            else
            {
                if (cachedList.Contains(id))
                {
                    cachedList.Remove(id);
                }
            }
            // The entry is removed and then inserted again with a one-day absolute expiry in UTC
            // and no sliding renewal. After a day the node goes back to collapsed unless it is a
            // root.
            HttpContext.Cache.Remove(key);
            HttpContext.Cache.Insert(key, cachedList, null, DateTime.UtcNow.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration);
            return Json(new
            {
                isSucceded = true
            }, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23010, 23011 })]
        public async Task<ActionResult> Save(int? id, int? parentId)
        {
            AccountsChartModel accountsChartModel = new AccountsChartModel();
            string message = string.Empty;
            try
            {
                // A non-null id means editing an existing account. With no id, the form is
                // prepared for a new child of parentId.
                if (id != null)
                {
                    var response = await _apiService.GetAccountsChart(id);

                    if (!response.IsSucceded)
                    {
                        return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
                    }
                    accountsChartModel = response.Response;

                    // IsClassified is not filled in by the API response. It is set from whether a
                    // category is assigned.
                    if (accountsChartModel.CategoryCode != null)
                    {
                        accountsChartModel.IsClassified = true;
                    }
                }
                else
                {
                    var response = await _apiService.GetAccountsChartNextSerialNo(parentId);
                    // The API supplies the proposed next serial number under parentId. The
                    // fallback model is used only to build the result, which is then dropped
                    // because of the return below.
                    accountsChartModel = response.IsSucceded ? response.Response : new AccountsChartModel { IsVisible = true };
                    // message is worked out before the success check so that the failure JSON can
                    // carry it. If an exception happens earlier, the catch block returns it still
                    // empty.
                    message = string.IsNullOrEmpty(response.Message) ? ValidationMessageRes.GeneralError : response.Message;
                    if (!response.IsSucceded)
                    {
                        return Json(new { IsFound = false, Message = message }, JsonRequestBehavior.AllowGet);
                    }
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save ChartofAccountsLevel Error", false);
                return Json(new { IsFound = false, Message = message }, JsonRequestBehavior.AllowGet);
            }

            // HideForNodeBase depends only on the parentId argument, not on the loaded account. An
            // edit request must therefore pass the parent too for the view to match.
            if (parentId == 0 || parentId is null)
                ViewBag.HideForNodeBase = true;
            ViewBag.ShowDataDiv = true;
            return PartialView("_AccountsChartData", accountsChartModel);
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23010, 23011, 23013 })]
        public async Task<ActionResult> Save(AccountsChartModel model)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { IsFound = false, Message = GetModelError() });
            }
            try
            {
                // A non-null AccountsChartCode selects the edit path. Otherwise the model is
                // treated as a new account.
                if (model.AccountsChartCode != null)
                {
                    // Each tax row is given the parent account's code before sending. Rows are
                    // left as posted when IsRelatedToTaxes is false or the list is null.
                    if (model.IsRelatedToTaxes && model.AccountChartTaxesTypeNavigation != null)
                    {
                        foreach (var item in model.AccountChartTaxesTypeNavigation)
                        {
                            item.AccountsChartCode = model.AccountsChartCode;
                        }
                    }

                    var res = await _apiService.EditAccountsChart(model, model.AccountsChartCode);
                    return res.IsSucceded
                    ? Json(new { IsFound = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(res.Message, res.StatusCode);
                }

                // New accounts are always sent as visible, whatever the form posted.
                model.IsVisible = true;
                var result = await _apiService.AddAccountsChart(model);
                return result.IsSucceded
                    ? Json(new { IsFound = true, Message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(result.Message, result.StatusCode);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged. Control then falls through to the general error
                // reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Accounts Chart Error", false);
            }
            return Json(new { IsFound = false, Message = ValidationMessageRes.GeneralError });
        }
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 23012 })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Any rule that blocks deletion, such as an account that has children, is applied
                // by the API, and its message is passed through.
                var response = await _apiService.RemoveAccountsChart(id);
                return response.IsSucceded
                    ? Json(new { IsFound = true, Message = ValidationMessageRes.DeleteSuccess })
                    : ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Accounts Chart Error", false);
            }
            return Json(new { IsFound = false, Message = ValidationMessageRes.GeneralError });
        }

        public async Task<ActionResult> GetAccountsChart()
        {
            // This returns the whole unfiltered chart, unlike the one-level tree read.
            var response = await _apiService.GetAccountsChart();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }

            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetFollowList()
        {
            var response = await _apiService.GetFollowList();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetCostCenterStatus()
        {
            var response = await _apiService.GetCostCenterStatus();

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsChartNotMain()
        {
            WebApiResponse<IList<AccountsChartModel>> response = await _apiService.GetAccountsChartNotMain();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsChartNotMainByTargetTypeCode(int targetTypeCode)
        {
            var response = new WebApiResponse<IList<AccountsChartModel>>();
            // Code 2 asks for vendor accounts, 1 for customer accounts and 3 for accounts that are
            // neither. For any other code, the freshly built response is checked as it stands,
            // with no API call made.
            if (targetTypeCode == 2)
            {
              response = await _apiService.GetVendorsAccountsChartNotMain();
            }
            else if (targetTypeCode == 1)
            {
               response = await _apiService.GetCustomersAccountsChartNotMain();
            }
            else if (targetTypeCode == 3)
            {
              response = await _apiService.GetNotCustomersNotVendorsAccountsChartNotMain();
            }

            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsChartCategories()
        {
            WebApiResponse<IList<LookupModel>> response = await _apiService.GetAccountsChartCategories();
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsChartNotMainByCategoryCode(int?CategoryCode)
        {
            var response = await _apiService.GetAccountsChartNotMainByCategoryCode(CategoryCode);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> GetAccountsChartNotMainById(int? id)
        {
            // This uses the same single-account call as the GET Save edit path. It returns
            // whatever that call returns, with no main or non-main check here.
            var response = await _apiService.GetAccountsChart(id);
            if (!response.IsSucceded)
            {
                return ResponseFailedMessage<GenerlLedgerCommonRes>(response.Message, response.StatusCode);
            }
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }
    }
}
