/*
 * Serves the employee housing screens: a grid read limited to the user's sections, add and edit
 * forms, saves, deletes and a room capacity query, all handed to the housing transaction service.
 * Each action checks a privilege first, then calls the service. Save and Delete read the service's
 * OperationResult straight after the call to choose the JSON result and message. When data
 * auditing is enabled, they snapshot the transaction and the affected staff rooms before the
 * change. The LogData methods then re-read those rows afterwards and pass the before and after
 * pairs to LogAsync on a background thread.
 */
using BLL.Housing.Services;
using ERPWeb.Controllers;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Housing;
using Models.Housing.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BLL.Base;
using Models.Base;
using Models.Base.Resources;

namespace ERPWeb.Areas.Housing.Controllers
{
    public class EmployeesHousingController : BaseController
    {
        /// <summary>
        /// Does the reads, saves, removes and capacity counts; its OperationResult property is read
        /// as the outcome of the Save or Remove call just made.
        /// </summary>
        private readonly IHousingTransactionService _housingTransactionService;
        /// <summary>
        /// Used here only to fetch staff room rows by room number for the audit snapshots.
        /// </summary>
        private readonly BLL.Housing.Services.IHousingLookupService _housingLookupService;


        public EmployeesHousingController(IHousingTransactionService housingTransactionService, BLL.Housing.Services.IHousingLookupService housingLookupService)
        {
            _housingTransactionService = housingTransactionService;
            _housingLookupService = housingLookupService;
        }

        /// <summary>
        /// Users without the housing view privilege get the unauthorized view instead of the page.
        /// </summary>
        [Audit()]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)HousingPrivileges.HousingTransactionView))
            {
                return View(UnAuthorized);
            }
            return View();
        }
        /// <summary>
        /// Serves the Kendo grid: the section filter is first forced into the user's own sections,
        /// then ToDataSourceResult applies the request's paging, sorting and filtering to what the
        /// service returns.
        /// </summary>
        public ActionResult EmployeesHousing_Read([DataSourceRequest] DataSourceRequest request, HousingTransactionModel search)
        {

            // user cannot view any employee outside his/her sections
            var userSections = CurrentUser.UserSections.Select(s => s.ToString()).ToList();
            // Example: a user in sections 10 and 20 sending SectionCode "20, 30" keeps only
            // ["20"]; an empty SectionCode takes all of the user's sections.
            var sections = string.IsNullOrEmpty(search.SectionCode) ? userSections : search.SectionCode.Split(',').Select(s => s.Trim()).Where(userSections.Contains).ToList();
            // A filter that names only sections outside the user's set returns an empty grid
            // without querying, e.g. SectionCode "30" for a user in 10 and 20.
            if (!string.IsNullOrEmpty(search.SectionCode) && sections.Count == 0)
                return Json(new List<HousingTransactionModel>().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            // The service gets the checked list back as one comma-joined string, e.g. "10,20".
            search.SectionCode = string.Join(",", sections);


            return Json(_housingTransactionService.GetAll(search, CurrentLanguage).ToDataSourceResult (request), JsonRequestBehavior.AllowGet);
            }
        /// <summary>
        /// An id means editing an existing transaction and needs the edit privilege; without one
        /// the form is blank and needs the add privilege.
        /// </summary>
        public ActionResult Save(int? id)
        {
            var privilege = HousingPrivileges.HousingTransactionAdd;
            if (id.HasValue)
                privilege = HousingPrivileges.HousingTransactionEdit;

            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            // New transactions start with the housing date set to the current UTC time as
            // converted by GetClientDateTime.
            var serverDateTime = GetClientDateTime(DateTime.UtcNow);

            var model = id == null ? new HousingTransactionModel() { HousingDate = serverDateTime } : _housingTransactionService.GetById(id.Value,CurrentLanguage);

            // Ajax callers get only the partial form; other requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }
        [HttpPost]
        public ActionResult Save(HousingTransactionModel model)
        {
            if (!CheckAuthorization((int)HousingPrivileges.HousingTransactionSave))
                return View(UnAuthorized);

            // Invalid models never reach the service; their model-state errors become the message.
            if (ModelState.IsValid)
            {
                try
                {
                    HousingTransactionModel oldEntity = null;
                    StaffRoomModel oldRoom = null;
                    StaffRoomModel newRoom = null;

                    // A missing employee code is sent to the service as 0.
                    if (!model.EmployeeCode.HasValue) { model.EmployeeCode = 0; }
                    // log data
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Snapshots must be taken before Save, because afterwards the stored
                        // transaction and room rows hold the new values. On edit, rooms are
                        // captured only when the room number changes, so a save that keeps the
                        // room gets no room audit entries. On add, only the target room is
                        // captured.
                        if (model.Serial.HasValue)
                        {
                            oldEntity = _housingTransactionService.GetById(model.Serial.Value, CurrentLanguage);

                            if (oldEntity.RoomNumber != model.RoomNumber)
                            {
                                // A null building code with a room number looks the room up by
                                // number alone; FirstOrDefault leaves null when no room matches.
                                oldRoom = _housingLookupService.GetStaffRooms(null, oldEntity.RoomNumber).FirstOrDefault();
                                newRoom = _housingLookupService.GetStaffRooms(null, model.RoomNumber).FirstOrDefault();
                            }
                        }
                        else
                            newRoom = _housingLookupService.GetStaffRooms(null, model.RoomNumber).FirstOrDefault();
                    }
                    _housingTransactionService.Save(model);

                    bool result;
                    string message;
                    
                    // A positive value means saved. -2 and -1 get their own messages, e.g. -1
                    // tells the user the room is full, and 0 or any other value gives the generic
                    // save failure.
                    if (_housingTransactionService.OperationResult > 0)
                    {
                        result = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else
                    {
                        result = false;
                        switch (_housingTransactionService.OperationResult)
                        {
                            case -2:
                                message = HousingTransactionRes.MsgEmployeeIsAssignedToRoom;
                                break;
                            case -1:
                                message = HousingTransactionRes.MsgRoomIsFull;
                                break;
                            default:
                                message = ValidationMessageRes.SaveFailed;
                                break;
                        }
                    }

                    // Only successful saves are audited; GetValueOrDefault passes 0 when the model
                    // still has no serial.
                    if (result && AppSettings.AuditingDataEnabled)
                        LogDataSave(model.Serial.GetValueOrDefault(),oldEntity, oldRoom, newRoom);

                    return Json(new { result, message });

                }
                catch (Exception e)
                {
                    // The exception is written to the error log and control falls through to the
                    // general error response below.
                    LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Save Housing Transaction Error");
                }
            }
            else
                return Json(new { result = false, message = GetModelError() });

            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }
        /// <summary>
        /// Re-reads the saved transaction and the captured rooms to get their state after the save,
        /// then builds the audit entries on a background thread.
        /// </summary>
        private void LogDataSave(int serial, HousingTransactionModel oldEntity, StaffRoomModel oldRoom, StaffRoomModel newRoom)
        {
            // The request, user code and connection strings are copied into locals here, so the
            // thread below uses values taken while the request is still running.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var newEntity = _housingTransactionService.GetById(serial, CurrentLanguage);

            // log data
            StaffRoomModel oldRoom2 = null;
            StaffRoomModel newRoom2 = null;

            // A room is re-read only if it was snapshotted before the save, which gives the before
            // and after pair for its entry.
            if (oldRoom != null)
            {
                oldRoom2 = _housingLookupService.GetStaffRooms(null, oldRoom.RoomNumber).FirstOrDefault();
            }

            if (newRoom != null)
            {
                newRoom2 = _housingLookupService.GetStaffRooms(null, newRoom.RoomNumber).FirstOrDefault();
            }

            var thrd = new System.Threading.Thread(t =>
            {
                LoggingModel logItem;
                List<LoggingModel> logList = new List<LoggingModel>();

                var remarks = string.Format("Change Housing for Employee {0}", newEntity.EmployeeCode);
                var remarks2 = string.Format("تغيير السكن للموظف {0}", newEntity.EmployeeCode);

                // The transaction entry is an Add when no old entity was captured, as for a new
                // transaction, and an Edit otherwise.
                logItem = new LoggingModel
                {
                    NewEntity = newEntity,
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarks2,
                    AuditType = (oldEntity == null) ? AuditTypes.Add : AuditTypes.Edit
                };
                logList.Add(logItem);
                // Each room entry is added only when both its before and after rows exist; every
                // entry carries the same English and Arabic remarks.
                if (oldRoom != null && oldRoom2 != null)
                {
                    logItem = new LoggingModel
                    {
                        NewEntity = oldRoom2,
                        OldEntity = oldRoom, 
                        Remarks = remarks,
                        RemarksAr = remarks2,
                        AuditType = AuditTypes.Edit
                    };
                    logList.Add(logItem);
                }

                if (newRoom != null && newRoom2 != null)
                {
                    logItem = new LoggingModel
                    {
                        NewEntity = newRoom2,
                        OldEntity = newRoom,
                        Remarks = remarks,
                        RemarksAr = remarks2,
                        AuditType = AuditTypes.Edit
                    };
                    logList.Add(logItem);
                }

                LogAsync(request, userCode, SystemMenus.EmployeeHousing, logList, connectionString, loggingConnectionString);
            });
            // As a background thread it does not keep the process running, and the action returns
            // without waiting for it.
            thrd.IsBackground = true;
            thrd.Start();
        }
        /// <summary>
        /// Removes a transaction and reports DeleteSuccess when OperationResult is positive,
        /// DeleteFailed otherwise; exceptions are logged and answered with the general error.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)HousingPrivileges.HousingTransactionDelete))
                return View(UnAuthorized);

            try
            {
                HousingTransactionModel oldEntity = null;
                StaffRoomModel oldRoom = null;

                // log data
                if (AppSettings.AuditingDataEnabled)
                {
                    // The transaction and its room are read before Remove, because once the
                    // transaction is removed its row can no longer be read for the audit.
                    oldEntity = _housingTransactionService.GetById(id, CurrentLanguage);
                    oldRoom = _housingLookupService.GetStaffRooms(null, oldEntity.RoomNumber).FirstOrDefault();
                }

                _housingTransactionService.Remove(id);

                bool result;
                string message;

                if (_housingTransactionService.OperationResult > 0)
                {
                    result = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    result = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                // Only successful deletes are audited.
                if (result && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity, oldRoom);

                return Json(new { result, message });

            }
            catch (Exception e)
            {
                LogInterface.WriteLog(e.ToString(), LogInterface.LogCategory.Error, "Delete Housing Transaction Error");
            }

            return Json(new { result = false, message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Logs one Delete entry for the removed transaction with no new entity, plus an Edit entry
        /// for its room when that room's before and after rows both exist.
        /// </summary>
        private void LogDataDelete(HousingTransactionModel oldEntity, StaffRoomModel oldRoom)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            StaffRoomModel oldRoom2 = null;

            if (oldRoom != null)
            {
                // The room is re-read after Remove to record its state once the transaction is
                // gone.
                oldRoom2 = _housingLookupService.GetStaffRooms(null, oldRoom.RoomNumber).FirstOrDefault();
            }

            var thrd = new System.Threading.Thread(t =>
            {
                List<LoggingModel> logList = new List<LoggingModel>();

                var remarks = string.Format("Removing Housing for Employee {0}", oldEntity.EmployeeCode);
                var remarks2 = string.Format("حذف التسكين للموظف {0}", oldEntity.EmployeeCode);

                LoggingModel
                logItem = new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarks2,
                    AuditType = AuditTypes.Delete
                };
                logList.Add(logItem);

                if (oldRoom != null && oldRoom2 != null)
                {
                    logItem = new LoggingModel
                    {
                        NewEntity = oldRoom2,
                        OldEntity = oldRoom,
                        Remarks = remarks,
                        RemarksAr = remarks2,
                        AuditType = AuditTypes.Edit
                    };
                    logList.Add(logItem);
                }
                LogAsync(request, userCode, SystemMenus.EmployeeHousing, logList, connectionString, loggingConnectionString);
            });
            thrd.IsBackground = true;
            thrd.Start();
        }

        /// <summary>
        /// Returns a plain int; MVC wraps a return value that is not an ActionResult in a content
        /// result and writes it as text.
        /// </summary>
        public int GetNumberOfAvailablePlacesOfRoom(string roomNumber)
        {
            return _housingTransactionService.GetNumberOfAvailablePlacesOfRoom(roomNumber);
        }

        


    }

    
}
