/*
 * Renders the consolidated reports page after the permission check.
 */
using Models.ERP.GL;
using DALTATO.Integration.Dto;
using Models.BasicData;
using System.Net.Http;
using ERPWeb.Controllers;
using System.Web.Mvc;
using System.Web;
using System;

namespace ERPWeb.Areas.GenerlLedger.Controllers
{
    public class ReportsConsolidatedController : BaseController
    {
        #region Index
        /// <summary>
        /// Only a view is returned; no data is loaded here, and the action is marked with Audit.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 23208 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
        #endregion
    }
}
