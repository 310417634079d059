/*
 * Renders the consolidated reports page, guarded by the attribute with the ReportsUnPost
 * privilege; the action does no other work.
 */
using ERPWeb.Controllers;
using Models.Base;
using System;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Inventory.Controllers
{
    public class ReportsConsolidatedController : BaseController
    {
        #region Index

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)SecurityPrivilegeIDEnum.ReportsUnPost })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion
    }
}
