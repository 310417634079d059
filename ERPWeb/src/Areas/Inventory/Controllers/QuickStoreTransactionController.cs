/*
 * Opens the quick store transaction page after loading, from the inventory API service, the
 * transaction types tied to the current user's code.
 */
using ERPWeb.Areas.Inventory.IServices;
using ERPWeb.Controllers;
using Models.Base;
using System;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class QuickStoreTransactionController : BaseController
    {
        #region Constructor

        private readonly IApiInventoryService _apiInventoryService;

        public QuickStoreTransactionController(IApiInventoryService apiInventoryService)
        {
            _apiInventoryService = apiInventoryService;
        }

        #endregion

        #region Index
        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.QuickStoreTransactionPage })]
        public async Task<ActionResult> Index()
        {
            var response = await _apiInventoryService.GetTransactionTypeByUser(CurrentUser.UserCode);
            // The list reaches the view through ViewBag. IsSucceded is not checked, so after a
            // failed call the view receives whatever Response holds.
            ViewBag.TransactionTypeByUser = response.Response;
            return View();
        }
        #endregion
    }
}
