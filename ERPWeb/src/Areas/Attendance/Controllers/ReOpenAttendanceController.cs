/*
 * Lets the user pick sections and a month, list the employees whose attendance for that month is
 * closed, and reopen attendance for chosen employees. The read and the save both build a
 * SearchTimeSheetModel from the same section codes, year and month. They send it to the personal
 * API service, and the save also adds the selected employee ids.
 */
using AutoMapper;
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Areas.Personal.IServices;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Attendance;
using Models.Personal;
using Models.Personal.AttendanceApi;
using Models.Personal.PersonalApi;
using DALTATO.Integration.Dto;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Mvc;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class ReOpenAttendanceController : BaseController
    {
        /// <summary>
        /// Personal API service passed in through the constructor; it is the controller's only
        /// dependency.
        /// </summary>
        private readonly IApiPersonalService _apiPersonalService;
        public ReOpenAttendanceController(IApiPersonalService apiPersonalService)
        {
            _apiPersonalService = apiPersonalService;
        }
        [Audit, DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.ReOpenAttendance)]
        public ActionResult Index()
        {
            return View();
        }
        public async Task<ActionResult> ReOpenAttendance_Read([DataSourceRequest] DataSourceRequest request
            , List<string> sectionCodes, int year, int month)
        {
            // With no sections chosen, the grid gets an empty list and the service is not called.
            if (sectionCodes == null)
            {
                return Json(new List<EmployeeModel>(), JsonRequestBehavior.AllowGet);
            }
            var searchTimeSheetModel = new SearchTimeSheetModel()
            {
                SectionCodes = sectionCodes,
                Month = month,
                Year = year
            };
            var apiResponse = await _apiPersonalService.GetEmployeeClosedAttandance(searchTimeSheetModel);
            // A failed call shows as an empty grid, with no error message sent.
            var list = apiResponse.IsSucceded ? apiResponse.Response : new List<EmployeeApiModel>();

            return Json(list.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost, DALTATOPermissionAction(DALTATOPermissionActionAttribute.PermissionListView.ReOpenAttendanceFunctionality)]
        public async Task<ActionResult> Save(List<string> sectionCodes, int year, int month, List<int> employeeList)
        {

            try
            {
                // Uses the same filter as the read plus the employee ids chosen in the grid, so
                // the service receives sections, period and employees in one model.
                var searchTimeSheetModel = new SearchTimeSheetModel()
                {
                    SectionCodes = sectionCodes,
                    Month = month,
                    Year = year,
                    EmployeeList = employeeList
                };
                var apiResponse = await _apiPersonalService.ReOpenAttendance(searchTimeSheetModel);
                var list = apiResponse.IsSucceded ? apiResponse.Response : new List<CloseAttendanceModel>();

                // The reply only reports success or failure with a generic message; the list the
                // service returns is not sent to the client.
                return Json(new { success = apiResponse.IsSucceded, message = apiResponse.IsSucceded ? Models.Base.Resources.ValidationMessageRes.SaveSuccess : Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
            catch (Exception ex)
            {
                // The exception is logged and answered with the save-failed message.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Close Attendance Error");
                return Json(new { success = false, message = Models.Base.Resources.ValidationMessageRes.SaveFailed });
            }
        }
    }
}
