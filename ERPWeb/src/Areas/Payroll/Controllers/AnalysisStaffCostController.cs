/*
 * Serves a staff cost analysis page and its grid data. Index checks form authorization and returns
 * a partial view for AJAX calls or a full view otherwise. GetYears supplies the selectable years
 * as JSON, and AnalysisStaffCost_Read loads rows for one section and year and shapes them with
 * Kendo's ToDataSourceResult for the grid's paging, sorting and filtering.
 */
using BLL.Dashboard.Payroll;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Dashboard;
using Models.Dashboard.Payroll;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace ERPWeb.Areas.Payroll.Controllers
{
    /// <summary>Controller for Analysis Staff Cost Pivot</summary>
    /// <Date>02 FEB 2021</Date>
    public class AnalysisStaffCostController : BaseController
    {
        [Audit]
        public ActionResult Index(string departmentCode, string sectionCode, string year, string panelName)
        {
            if (!CheckAuthorization((int)ConfigurationManager.Forms.AnalysisStaffCost))
            {
                return View(UnAuthorized);
            }
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        public JsonResult GetYears()
        {

            var periodsList = new AnalysisStaffCostRepository(ConnectionString, CurrentLanguage).GetYears();

            // The years are wrapped under a periodsList property, which is the name the client
            // must read.
            return Json(new { periodsList = periodsList }, JsonRequestBehavior.AllowGet);

        }

        public ActionResult AnalysisStaffCost_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, string year)
        {
            List<AnalysisStaffCostModel> analysisStaffCost;
            try
            {
                // Convert.ToInt32 turns a null year into 0 and throws on non-numeric text such as
                // "abc".
                analysisStaffCost = new AnalysisStaffCostRepository(ConnectionString, CurrentLanguage).GetAnalysisStaffCostDetails(sectionCode, Convert.ToInt32(year));

            }
            catch
            {
                // Any failure, including a bad year, ends in an empty list, so the grid gets zero
                // rows instead of an error response.
                analysisStaffCost = new List<AnalysisStaffCostModel>();
            }
            return Json(analysisStaffCost.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
    }
}
