/*
 * Manages which transaction types a security user may use. Index loads the security groups for the
 * page, and TransactionTypePrivilege_Read returns that user's privilege rows for a Kendo grid.
 * Save sends the edited rows back to the inventory API. The grid read and Save both key on a user
 * code, and a missing one is sent as 0.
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
using System.Threading.Tasks;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class TransactionTypePrivilegeController : BaseController
    {
        private readonly IApiInventoryService _apiInventoryService;
        public TransactionTypePrivilegeController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14178 })]
        public async Task<ActionResult> Index()
        {
            SecurityGroupRepository securityGroupRepository = new SecurityGroupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Groups = securityGroupRepository.GetAll(CurrentUser.UserCode);
            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14178 })]
        public async Task<ActionResult> TransactionTypePrivilege_Read([DataSourceRequest] DataSourceRequest request, int? userId)
        {
            // The API returns the whole list, and ToDataSourceResult applies the grid's paging,
            // sorting and filtering in memory.
            var responseData = await _apiInventoryService.TransactionTypePrivilege(userId.GetValueOrDefault());
            return !responseData.IsSucceded ? ResponseFailedMessage<InventoryCommonRes>(responseData.Message, responseData.StatusCode) : Json(responseData.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 14179 })]
        [AcceptVerbs(HttpVerbs.Post)]
        [JsonFilter(Param = "transactionTypePrivilegeList", JsonDataType = typeof(List<TransactionTypeUserPrivilegeModel>))]
        public async Task<ActionResult> Save(List<TransactionTypeUserPrivilegeModel> transactionTypePrivilegeList, int? userCode)
        {
            try
            {
                // The posted list is forwarded as received. Unlike the store screen, nothing
                // checks it against existing records first.
                var response = await _apiInventoryService.SaveTransactionTypePrivilege(transactionTypePrivilegeList, userCode.GetValueOrDefault());
                return response.IsSucceded ? Json(new { Result = true, Message = ValidationMessageRes.SaveSuccess }) : ResponseFailedMessage<InventoryCommonRes>(response.Message, response.StatusCode);

            }
            catch (System.Exception ex)
            {
                // Exceptions are logged and fall through to the generic failure reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save transaction Type Privilege Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });
        }
    }
}
