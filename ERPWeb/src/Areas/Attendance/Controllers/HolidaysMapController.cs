/*
 * Serves the holidays map screens. A grid read pulls holiday entries from the attendance API
 * service, either filtered or unfiltered. A form action loads an existing entry or prefills a new
 * one with today's dates. Save either edits one entry or expands a date range into one entry per
 * day, and Delete removes an entry. All data goes through the injected IApiAttendanceService;
 * failed service responses become error results through ResponseFailedMessage, while exceptions in
 * Save and Delete are logged and answered with a general error JSON.
 */
using ERPWeb.Areas.Attendance.IServices;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Attendance;
using Models.Attendance.Resources;
using Models.Base;
using Models.DALTATOWebClients;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using static BLL.Base.LogInterface;

namespace ERPWeb.Areas.Attendance.Controllers
{
    public class HolidaysMapController : BaseController
    {
        /// <summary>
        /// Injected service; every read and write in this controller goes through it.
        /// </summary>
        private readonly IApiAttendanceService _apiAttendanceService;

        public HolidaysMapController(IApiAttendanceService apiAttendanceService)
        {
            _apiAttendanceService = apiAttendanceService;
        }

        [Audit]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AttendancePrivilegeIDs.View_HOLIDAYSMAP })]
        public ActionResult Index()
        {
            // Nationality and religion lookup lists are read in the current language and placed in
            // ViewBag for the view's dropdowns.
            var lookupRepo = new BLL.Common.LookupRepository(ConnectionString, CurrentLanguage);
            ViewBag.Nationalities = lookupRepo.GetNationality();
            ViewBag.Religion = lookupRepo.GetReligion();
            return View();
        }

        /// <summary>
        /// Getting the Holidays map
        /// </summary>
        public async Task<ActionResult> HolidaysMap_Read([DataSourceRequest] DataSourceRequest request, SearchAttendance searchModel, bool? isSearch)
        {
            // Only a true isSearch applies searchModel; null or false loads the unfiltered list
            // through the parameterless overload, so a posted filter is ignored unless the flag is
            // set.
            if (isSearch is true)
            {
                var holidaysMap = await _apiAttendanceService.GetHolidaysMap(searchModel);
                // ToDataSourceResult applies the grid's paging, sorting and filtering to the
                // returned collection on the web side.
                return holidaysMap.IsSucceded
                    ? Json(holidaysMap.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet)
                    : ResponseFailedMessage<HolidaysMapRes>(holidaysMap.Message, holidaysMap.StatusCode);
            }

            var resp = await _apiAttendanceService.GetHolidaysMap();
            return resp.IsSucceded
                    ? Json(resp.Response.ToDataSourceResult(request), JsonRequestBehavior.AllowGet)
                    : ResponseFailedMessage<HolidaysMapRes>(resp.Message, resp.StatusCode);

        }

        /// <summary>
        /// Getting the Holidays map Action Get
        /// </summary>
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            (int)AttendancePrivilegeIDs.Insert_HOLIDAYSMAP,
            (int)AttendancePrivilegeIDs.Update_HOLIDAYSMAP
        })]
        public async Task<ActionResult> Save(int? id)
        {
            HolidaysMapModel model;
            // With an id the form shows the stored entry; a failed lookup returns the error result
            // instead of the form.
            if (id.HasValue)
            {
                var response = await _apiAttendanceService.GetHolidaysMap(id);
                if (!response.IsSucceded)
                {
                    return ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }

                model = response.Response;
            }
            else
            {
                // A new entry starts with both FromDate and ToDate set to the client's current
                // date, giving a one-day range by default, with Hijri values computed from
                // FromDate.
                model = new HolidaysMapModel();
                model.FromDate = GetClientDateTime(DateTime.UtcNow);
                model.FromDateHijri = Helper.DateUtilities.ConvertDateToHijri(model.FromDate);
                model.ToDate = GetClientDateTime(DateTime.UtcNow);
                model.ToDateHijri = Helper.DateUtilities.ConvertDateToHijri(model.FromDate);
            }

            // Ajax requests get the partial view, for example inside a popup; direct navigation
            // gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);
        }

        /// <summary>
        /// Saving the Holidays map Action Post
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[]
        {
            13017
        })]
        public async Task<ActionResult> Save(HolidaysMapModel model)
        {
            // Edit and add validate different fields: an edit works on a single HolidayDate, so
            // the range fields are dropped from validation, while an add works on a From-To range,
            // so the single-date fields are dropped. This has to happen before ModelState.IsValid
            // is checked.
            if (model.HolidaysMapCode.HasValue)
            {
                ModelState.Remove("FromDate");
                ModelState.Remove("FromDateHijri");
                ModelState.Remove("ToDate");
                ModelState.Remove("ToDateHijri");
            }
            else
            {
                ModelState.Remove("HolidayDate");
                ModelState.Remove("HolidayDateHijri");
            }

            if (!ModelState.IsValid)
            {
                return Json(new
                {
                    success = false,
                    message = GetModelError()
                });
            }

            try
            {
                #region Edit
                // HolidaysMapCode having a value marks the request as an edit of one stored entry.
                if (model.HolidaysMapCode.HasValue)
                {
                    var response = await _apiAttendanceService.EditHolidaysMap(model, model.HolidaysMapCode);

                    return response.IsSucceded
                        ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
                #endregion
                #region Add
                else
                {
                    DALTATO.Integration.Dto.WebApiResponse<List<HolidaysMapModel>> response;
                    List<HolidaysMapModel> addList = new List<HolidaysMapModel>();
                    // Inclusive day count of the range: FromDate on the 1st and ToDate on the 3rd
                    // gives 2 + 1 = 3 entries. If ToDate is before FromDate, day is zero or less,
                    // the loop below does not run, and only the first entry is added.
                    int day = (model.ToDate - model.FromDate).Days + 1;
                    // The posted model itself becomes the first day's entry, so its HolidayDate
                    // and Hijri date are taken from the range start.
                    model.HolidayDate = model.FromDate;
                    model.HolidayDateHijri = model.FromDateHijri;
                    if (day == 1)
                    {
                        addList.Add(model);
                    }
                    else
                    {
                        addList.Add(model);
                        // Each later day gets a fresh entry that copies the names, year,
                        // nationality and religion, with its Hijri date computed from the shifted
                        // Gregorian date; no other fields of the posted model are carried over.
                        for (int i = 1; i < day; i++)
                        {
                            addList.Add(new HolidaysMapModel {
                                Arabic_Name = model.Arabic_Name,
                                Name = model.Name,
                                Year = model.Year,
                                HolidayDate = model.FromDate.AddDays(i),
                                HolidayDateHijri = Helper.DateUtilities.ConvertDateToHijri(model.FromDate.AddDays(i)),
                                NationalityCode = model.NationalityCode,
                                ReligionCode = model.ReligionCode
                            });
                        }
                    }

                    // The whole range is sent in a single call as one list.
                    response = await _apiAttendanceService.AddHolidaysMap(addList);

                    return response.IsSucceded
                        ? Json(new { success = true, message = Models.Base.Resources.ValidationMessageRes.SaveSuccess })
                        : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is logged and control falls through to the general error JSON
                // below.
                WriteLog(ex.ToString(), LogCategory.Error, "Save HolidaysMap Error");
            }

            return Json(new
            {
                success = false,
                message = Models.Base.Resources.ValidationMessageRes.GeneralError
            });
        }

        /// <summary>
        /// Deleting the Holidays map
        /// </summary>
        [HttpPost]
        [DALTATOPermissionAction(SecurityPrivilegeIDs = new int[] { (int)AttendancePrivilegeIDs.Delete_HOLIDAYSMAP })]
        public async Task<ActionResult> Delete(int id)
        {
            try
            {
                // Success answers JSON with DeleteSuccess; failure goes through
                // ResponseFailedMessage with the service's message and status code.
                var response = await _apiAttendanceService.RemoveHolidaysMap(id);
                return response.IsSucceded
                    ? Json(new
                    {
                        success = true,
                        message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess
                    })
                    : ResponseFailedMessage<HolidaysMapRes>(response.Message, response.StatusCode);

            }
            catch (Exception ex)
            {
                WriteLog(ex.ToString(), LogCategory.Error, "Delete HolidaysMap Error");
            }

            return Json(new
            {
                success = false,
                message = Models.Base.Resources.ValidationMessageRes.GeneralError
            });
        }
    }
}
