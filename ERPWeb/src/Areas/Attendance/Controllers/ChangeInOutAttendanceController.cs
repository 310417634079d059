/*
 * Serves the screen for correcting attendance check-in and check-out records. Index seeds the view
 * with the in/out choices and the current date. The Kendo grid reads records through the workflow
 * API, filtered by section, employee and date range. Edited rows are posted back as one list in a
 * single update call, and the injected workflow service reference is the only state the controller
 * keeps.
 */
using BLL.Base;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.WorkFlow;
using ERPWeb.Areas.WorkFlow.Controllers;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Attendance;
using Models.Attendance.Resources;
using Models.Base.Resources;
using Models.Dashboard;
using Models.Personal.AttendanceApi;
using Models.WorkFlow;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    /*
     * هذا الصفحة تختص بتعديل التحرك الأدخال والخروج للحضور الفردي أو الجماعي وذلك عن طريق طلب في النظام
     */
    public class ChangeInOutAttendanceController : BaseController
    {
        /// <summary>
        /// Workflow API client passed in through the constructor; both data actions go through it.
        /// </summary>
        private readonly IApiWorkFlowService _apiWFService;

        public ChangeInOutAttendanceController(IApiWorkFlowService apiWFService)
        {
            _apiWFService = apiWFService;
        }

        [Audit]
        [DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.ChangeInOutAttendanceSreach)]

        public ActionResult Index()
        {
            // Supplies the in/out options that the view offers when a record's direction is
            // edited.
            ViewBag.InOutValues = CommonHelper.GetInOutValue();
            ViewBag.Date = DateTime.Now;
            return View();
        }


        /// <summary>
        /// جلب بيانات
        /// </summary>
        /// <param name="request"></param>
        /// <param name="employeeCode"></param>
        /// <returns></returns>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13147 })]
        public async Task<ActionResult> ChangeInOutAttendance_Read([DataSourceRequest] DataSourceRequest request, string sectionCode, int? employeeCode, DateTime? srchFromDate, DateTime? srchToDate)
        {
            // A missing employee code is sent as 0, so searching a whole section with no employee
            // picked sends 0; dates not given stay null.
            var apiResponse = await _apiWFService.GetSearchChangeInOutAttendance(sectionCode, employeeCode ?? 0, srchFromDate, srchToDate);
            var model = apiResponse.Response;
            // A null response body becomes an empty list, so ToDataSourceResult still yields an
            // empty grid instead of failing.
            if (model == null)
                model = new List<TimeCheckInOutPureDataModel>();

            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// تحديث بيانات
        /// </summary>
        /// <param name="listModel"></param>
        /// <returns></returns>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { 13148 })]
        public async Task<ActionResult> UpdateTimeCheckInOutPureData(List<TimeCheckInOutPureDataModel> listModel)
        {
            try
            {
                // The whole edited list is sent in one call; on failure the service's own message
                // and status code are passed on to the client.
                var apiResponse = await _apiWFService.UpdateTimeCheckInOutPureData(listModel);
                return apiResponse.IsSucceded
                    ? Json(new { success = true, message = ValidationMessageRes.SaveSuccess })
                    : ResponseFailedMessage(apiResponse.Message, apiResponse.StatusCode);
            }
            catch (Exception ex)
            {
                // The full exception is logged, while the client only gets the generic save-failed
                // message.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Exception, "Update Time Check In Out Pure Data Error");
                return Json(new { success = false, message = ValidationMessageRes.SaveFailed });
            }
        }
    }
}
