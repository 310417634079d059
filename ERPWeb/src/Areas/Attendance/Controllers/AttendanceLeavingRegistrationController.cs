/*
 * Lets the signed-in user register an attendance entry for today and list their own check-in/out
 * records. The grid read and the save both go through AttendanceLeavingRegistrationRepositry,
 * which is built per request from the controller's connection string and language. The employee is
 * always taken from CurrentUser rather than from request input. The GET Save renders the entry
 * form as a partial view for AJAX calls and as a full view otherwise. The POST Save stamps the
 * record with the client's local time, calls the repository, and turns its OperationResult into a
 * success flag and message.
 */
using BLL.Base;
using BLL.Personal;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Base.Resources;
using Models.WorkFlow.Resources;
using System;
using System.Web.Mvc;
using System.Drawing.Printing;
using Models.Common.Resources;
using Models.WorkFlow;
using ERPWeb.Areas.WorkFlow;
using BLL.Attendance;
using Models.Personal.Resources;
using Models.BasicData.Resources;
using CrystalDecisions.CrystalReports.Engine;
using DALTATO.Integration;
using Models.Personal;

using System.Net.Http;
using Models.Base;
namespace ERPWeb.Areas.Attendance.Controllers
{
    public class AttendanceLeavingRegistrationController : ERPWeb.Controllers.BaseController
    {
        #region"Index"
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.AttendanceLeavingRegistrationMenu))
            {
                return View(UnAuthorized);
            }
            return View();
        }
        #endregion

        #region Method

        /// <summary>
        /// Returns only the current user's records between the optional dates; ToDataSourceResult
        /// then applies the grid's paging, sorting and filtering from request to that list.
        /// </summary>
        public ActionResult AttendanceLeavingRegistration_Read([DataSourceRequest] DataSourceRequest request, DateTime? SrcFromDate, DateTime? SrcToDate)
        {
            if (!CheckAuthorization((int)SecurityPrivilegeIDs.AttendanceLeavingRegistrationMenu))
            {
                return View(UnAuthorized);
            }
            AttendanceLeavingRegistrationRepositry attendanceRepository = new AttendanceLeavingRegistrationRepositry(ConnectionString, CurrentLanguage);
            var timeData = attendanceRepository.GettimeCheckInOutPureDataByEmployeeCode(CurrentUser.UserCode, SrcFromDate, SrcToDate).ToDataSourceResult(request);
            return Json(timeData, JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save()
        {
            if (!CheckAuthorization(13100))
            {
                return View(UnAuthorized);
            }
            var CurrentClientTime = GetClientDateTime(DateTime.UtcNow);
            AttendanceLeavingRegistrationRepositry AttendanceRepository = new AttendanceLeavingRegistrationRepositry(ConnectionString, CurrentLanguage);

            // The form model is pre-filled with the current user's code, so the view shows who the
            // entry is for.
            var TimeCheckInOutPureData = new TimeCheckInOutPureDataModel();
            TimeCheckInOutPureData.EmployeeCode = CurrentUser.UserCode;

            TimeCheckInOutPureData.AddBy = CurrentUser.UserCode.ToString();
            if (Request.IsAjaxRequest())
            {
                return PartialView(TimeCheckInOutPureData);
            }
            return View(TimeCheckInOutPureData);
        }
        [HttpPost]
        public ActionResult Save(TimeCheckInOutPureDataModel model)
        {
            if (!CheckAuthorization(13100))
            {
                return View(UnAuthorized);
            }
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, msg = GetModelError() });
            }

            try
            {
                 // The using block disposes the repository whether the save returns normally or
                 // throws.
                 using (var AttendanceLeavingRegistrarionRepo = new AttendanceLeavingRegistrationRepositry(ConnectionString, CurrentLanguage))
                {
                    var CurrentClientTime = GetClientDateTime(DateTime.UtcNow);
                    // Employee and author are overwritten from the session, so any codes the
                    // client posted are discarded. MDT, MyDate and AddDate all receive the same
                    // client-adjusted timestamp derived from UTC now.
                    model.EmployeeCode = CurrentUser.UserCode;
                    model.AddBy = CurrentUser.UserCode.ToString();
                    model.MDT = CurrentClientTime;
                        model.MyDate = CurrentClientTime;
                        model.AddDate = CurrentClientTime;
                        AttendanceLeavingRegistrarionRepo.AttendanceLeavingRegistrationToday(model);
                   
                    var success = false;
                    var msg = "";

                    // OperationResult maps to the reply as follows: 0 or above is success, exactly
                    // -1 means the entry was already registered, and any other negative value, for
                    // example -2, is reported as a failed save.
                    if (AttendanceLeavingRegistrarionRepo.OperationResult >= 0)
                    {
                        success = true;
                        msg = ValidationMessageRes.SaveSuccess;
                    }
                    else if (AttendanceLeavingRegistrarionRepo.OperationResult == -1)
                    {
                        success = false;
                        msg = AttendanceRes.NotPossibleRegisterMoreThanOnceMsg;
                    }
                    else
                    {
                        success = false;
                        msg = ValidationMessageRes.SaveFailed;
                    }
                    var results = new
                    {
                        success = success,
                        msg = msg
                    };

                    return Json(results);
                }
            }

            catch (Exception e)
            {
                // The exception is logged with its full text, and the caller then gets the general
                // error message returned below.
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.ApplicationLog, "Save Attendance Leaving Registration Error");
            }
            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }


        #endregion
    }
}
