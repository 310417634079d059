/*
 * Serves the entry page of the consolidated purchases report. The controller has no services and
 * the view gets no model, so this action only returns the page.
 */
namespace ERPWeb.Areas.PUR.Controllers
{
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Microsoft.Ajax.Utilities;
    using global::Models.ERP.PUR;
    using DALTATO.Integration;
    using global::Models.WorkFlow.ApiDto;
    using global::Models.ERP.Resources.PUR;
    using System;
    using System.Data.SqlClient;
    using System.Web.Mvc;
    using BLL.Base;
    using System.Transactions;
    using global::Models.Base;
    using ERPWeb.Controllers;
    using ERPWeb.Areas.WorkFlow;
    using ERPWeb.Areas.PUR.IServices;

    public class ReportsConsolidatedController : BaseController
    {
        /// <summary>
        /// The page is audited and guarded by its own privilege, separate from those on the
        /// quotation actions.
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { 22112 })]
        [Audit]
        public ActionResult Index()
        {
            return View();
        }
    }
}
