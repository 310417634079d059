/*
 * Shows circulars and decisions addressed to the signed-in employee, all fetched through the
 * injected workflow API service. The grid read fills the employee code from the current user, and
 * opening details first marks the item as read and then loads it.
 */
using BLL.Base;
using ERPWeb.Areas.WorkFlow;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class CircularsDecisionEmployeeController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;

        public CircularsDecisionEmployeeController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }


        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CircularsDecisionEmployea })]
        public ActionResult Index()
        {

            return View();
        }

        [DALTATOPermissionAction(SecurityPrivilegeIDs = new[] { (int)SecurityPrivilegeIDs.CircularsDecisionEmployea })]
        public async Task<ActionResult> CircularsDecisionEmployee_Read([DataSourceRequest] DataSourceRequest request, CircularsDecisionEmployee search)
        {
            // Users with no linked employee get an empty grid rather than an error.
            if (!CurrentUser.EmployeeCode.HasValue)
                return Json(new List<CircularsDecisionModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);


            // The employee code is always taken from the current user, replacing anything posted
            // in the search.
            search.EmployeeCode = CurrentUser.EmployeeCode.Value;
            var Result = (await _apiWorkFlowService.CircularsDecisionEmployee_Read(search)).Response;
            // A null API response is treated as an empty list so the grid still gets a valid
            // result.
            if (Result == null)
            {
                Result = new List<CircularsDecisionModel>();
            }
            return Json(Result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public async Task<ActionResult> CircularsDecisionDetails(int id)
        {
            // Marking as read is awaited before the fetch, so the returned item already reflects
            // it, and this happens on every open.
            await _apiWorkFlowService.MarkIsRead(id);
            var result = (await _apiWorkFlowService.GetCircularsDecision(id)).Response;

            if (this.Request.IsAjaxRequest())
            {
                return PartialView(result);
            }
            else
            {
                return View(result);
            }
        }
    }
}
