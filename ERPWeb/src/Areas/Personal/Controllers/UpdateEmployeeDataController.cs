/*
 * Serves the screen for editing employee working-hour data. Employee_Read fills the paged grid,
 * filtered by section, department, employee, level, position or quick search within the user's
 * location and country. Save writes all edited rows back in one repository call. Save checks the
 * UpdateAttendWorkingHours right, not UpdateEmployeeData.
 */
using BLL.Personal;
using Kendo.Mvc.UI;
using Models.Personal;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using ERPWeb.Controllers;
using Models.Base.Resources;
using BLL.Base;
using DALTATOArchitectureBase.Paging;

namespace ERPWeb.Areas.Personal.Controllers
{
    public class UpdateEmployeeDataController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            //Screen Number : 2234
            if (!CheckAuthorization((int)Enums.Screen.UpdateEmployeeData))
            { return View(UnAuthorized); }

            return View();
        }

        public ActionResult Employee_Read([DataSourceRequest] DataSourceRequest request, string SrchSectionCode, string SrchDepartmentCode, int? EmpCode, int? LevelCode, string PositionCode, bool? isQuickSearch, string srchQuickSearch)
        {
            // Unlike the Employee screen's reader, IsQuickSearch is true only when true is sent; a
            // missing value counts as false.
            var PagingRequest = new EmployeeSearch(true)
            {
                LocationCode = CurrentUser.LocationCode,
                SrchSectionCode = SrchSectionCode,
                SrchDepartmentCode = SrchDepartmentCode,
                EmpCode = EmpCode,
                SrchLevelCode = LevelCode,
                SrcPositionCode = PositionCode,
                IsQuickSearch = isQuickSearch.GetValueOrDefault(),
                SrchQuickSearch = srchQuickSearch,
                SrcCountry = CurrentCountry
            };
            var pagingResult = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAllEmployeesBySecUser(PagingRequest, CurrentUser.UserCode, ConvertDataSourceRequestToPagingRequest(request));
            return Json(ConvertPagingResultToDataSourceResult(pagingResult), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter builds the lstEmployees parameter from the request's JSON as a list of
        /// EmployeeModel.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEmployees", JsonDataType = typeof(List<EmployeeModel>))]
        public ActionResult Save(List<EmployeeModel> lstEmployees)
        {
            //Screen Number : 2236
            if (!CheckAuthorization((int)Enums.Screen.UpdateAttendWorkingHours))
            { return View(UnAuthorized); }

            try
            {
                var repository = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // Status is true only when UpdateAttendWorkingHours returns more than zero; zero
                // or less gives SaveFailed.
                var status = repository.UpdateAttendWorkingHours(lstEmployees) > 0;
                var message = status ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;

                return Json(new { Status = status, Message = message });

            }
            catch (Exception e)
            {
                // The exception is logged, then control falls through to the GeneralError response
                // below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Update Attend Working Hours Data Error");
            }
            return Json(new { Status = false, Message = ValidationMessageRes.GeneralError });
        }

    }
}
