/*
 * Lets an administrator choose which stores a security user may use. Index supplies the security
 * groups for the page. StoreTree_Read feeds a store tree that loads level by level, with the
 * user's current stores checked. Save sends the user's selected stores to the inventory API, and
 * StoreIdzForUser returns the user's store ids as JSON. Save and the tree read both fetch the full
 * store list on each call and filter it in memory.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.ERP.INV;
using Models.ERP.Resources.INV;
using DALTATO.Integration.Dto;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class StoreUserPrivilegeController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        public StoreUserPrivilegeController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14175 })]
        public ActionResult Index()
        {
            // The group list is read from the database with the controller's connection string,
            // while store data comes from the inventory API.
            SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = securityGroupRepository.GetAll(CurrentUser.UserCode);
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14176 })]
        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "storeIdList", JsonDataType = typeof(List<int>))]
        public async Task<ActionResult> Save(List<int> storeIdList, int? userCode)
        {
            try
            {
                // Keeps only ids that match an existing store, so unknown ids in storeIdList are
                // dropped, and a store with a null code is compared as 0. Example: storeIdList [3,
                // 99] with stores 3 and 5 yields [3]. A null storeIdList throws here and ends in
                // the general error reply.
                var storeIdz = (await _apiInventoryService.GetStore()).Response.Where(p => storeIdList.Contains(p.StoreCode.GetValueOrDefault())).Select(p => p.StoreCode).ToList();
                var storeUserPrivilege = new List<StoreUserPrivilegeModel>();
                foreach (var item in storeIdz)
                {
                    storeUserPrivilege.Add(new StoreUserPrivilegeModel()
                    {
                        SecurityUserCode = userCode.GetValueOrDefault(),
                        StoreCode = item.GetValueOrDefault()
                    });
                }
                // A null userCode is sent as 0, and the list is empty when no id matched a store.
                var response = await _apiInventoryService.SaveStoreUserPrivilege(storeUserPrivilege, userCode.GetValueOrDefault());
                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and fall through to the generic failure JSON below, while
                // API failures return the service's own message and status code.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Store Privilege Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }


        public async Task<ActionResult> StoreIdzForUser(int userId)
        {
            var response = await _apiInventoryService.GetStoreIdz(userId);
            return Json(response.Response, JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14175 })]
        public async Task<ActionResult> StoreTree_Read([DataSourceRequest] DataSourceRequest request, int? id, int? userId)
        {
            // A missing id means the top level, read as stores whose ParentId is 0. The id of a
            // node is passed back when it is expanded, which returns that node's direct children.
            if (!id.HasValue)
                id = 0;
            List<int> storeIdz = new List<int>();
            if (userId.HasValue)
            {
                var storeIdzRes = await _apiInventoryService.GetStoreIdz(userId.GetValueOrDefault());
                storeIdz.AddRange(storeIdzRes.Response);
            }
            var storeData = await _apiInventoryService.GetStore();
            // hasChildren scans the whole store list for each node so the tree knows which nodes
            // can expand. isChecked is always false when no userId was given. ModificationDate
            // falls back to CreationDate when it is unset, and the folder name follows the current
            // language.
            var data = storeData.Response.Where(p => p.ParentId == id).Select(tree => new TreeViewFolderModel
            {
                CreationDate = tree.Audit.CreationDate,
                ModificationDate = tree.Audit.ModificationDate == null ? tree.Audit.CreationDate : tree.Audit.ModificationDate,
                FolderName = CurrentLanguage == Languages.Arabic ? tree.Arabic_Name : tree.Name,
                ModificationDateHijri = tree.Audit.ModificationDateHijri,
                CreationDateHijri = tree.Audit.CreationDateHijri,
                ParentID = tree.ParentId,
                id = tree.StoreCode,
                hasChildren = storeData.Response.Any(x => x.ParentId == tree.StoreCode),
                imageUrl = Url.Content("~/Content/treeview/TreeIcon.png"),
                expanded = true,
                isChecked = userId != null && storeIdz.Contains(tree.StoreCode.GetValueOrDefault())

            }).ToList();
            return Json(data, JsonRequestBehavior.AllowGet);
        }
    }
}
