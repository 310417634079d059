/*
 * Lists fingerprint logs recorded outside projects and lets a user edit one log. The read passes
 * its filters to the API as separate arguments, gets the full list back, and Kendo's
 * ToDataSourceResult pages, sorts and filters it in memory. The GET Save loads a log by id and
 * hands the area and position codes to the partial view through ViewBag. The POST Save sends the
 * edited log to UpdateFingerAreaLogInProjects.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using ERPWeb.Areas.WorkFlow;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class FingerprintsOutsideProjectController : BaseController
    {
        private readonly IApiWorkFlowService _apiWorkFlowService;
        public FingerprintsOutsideProjectController(IApiWorkFlowService apiWorkFlowService)
        {
            _apiWorkFlowService = apiWorkFlowService;
        }

        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization(13136))
                return View(UnAuthorized);

            return View();
        }

        public async Task<ActionResult> FingerprintsOutsideProject_Read([DataSourceRequest] DataSourceRequest request, int? srchEmployeeId, DateTime? SrcFromDate, DateTime? SrchToDate, int? SrchSectionCode, int? SrchDepartmentCode, int? SrchFingerAreaCode)
        {
            // A user without privilege 13136 gets the UnAuthorized view instead of grid JSON.
            if (!CheckAuthorization(13136))
                return View(UnAuthorized);
            var result = await _apiWorkFlowService.GetFingerprintsOutsideProject(srchEmployeeId, SrcFromDate, SrchToDate, SrchSectionCode, SrchDepartmentCode, SrchFingerAreaCode);
            // A null response becomes a DataSourceResult whose Errors holds the API's message, or
            // the general error when that message is empty, so the grid can show it.
            if (result.Response == null)
                return Json(new DataSourceResult { Errors = !string.IsNullOrEmpty(result.Message) ? result.Message : ValidationMessageRes.GeneralError }, JsonRequestBehavior.AllowGet);
            var list = result.Response.ToList();
            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public async Task<ActionResult> Save(Int32 id, int fingerAreaCode, string positionCode)
        {
            var model = new FingerAreaLogsModel();
           
                // The model is always replaced by the API's record for this id; there is no path
                // for a new log.
                var result = await _apiWorkFlowService.GetFingerAreaLogById(id);
                model = result.Response;
            
            ViewBag.fingerAreaCode = fingerAreaCode;
            ViewBag.positionCode = positionCode;
            return PartialView(model);
        }

        [HttpPost]
        public async Task<ActionResult> Save(FingerAreaLogsModel fingerAreaLogs)
        {
            var result = false;
            var message = string.Empty;

            // The privilege is checked before model validation; a failed check gets the general
            // error.
            if (!CheckAuthorization(13136))
                return Json(new { result = false, messageText = ValidationMessageRes.GeneralError });

            if (!ModelState.IsValid)
                return Json(new { result = false, messageText = GetModelError() });

            try
            {
                var updateResult = await _apiWorkFlowService.UpdateFingerAreaLogInProjects(fingerAreaLogs);
                result = updateResult.IsSucceded;
                message = updateResult.Message;
            }
            catch (Exception ex)
            {
                result = false;
            }

            // Failure from the API or from an exception gives the general error, and the API's
            // message is not shown.
            if (!result)
                return Json(new { result, messageText = ValidationMessageRes.GeneralError });

            return Json(new { result, messageText = ValidationMessageRes.SaveSuccess });
        }
    }
}
