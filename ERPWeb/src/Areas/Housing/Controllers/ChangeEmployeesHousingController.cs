/*
 * Backs a page for moving employees between housing rooms. Grid reads list buildings, then the
 * rooms of a chosen building, then the housing records in a chosen room. ChangeEmployeeRoom saves
 * a record with its new room and turns the service's OperationResult into a success flag and a
 * message. When data auditing is on, room snapshots taken before the save and re-read after it are
 * handed with the old and new record to LogDataSave, which writes the audit entries on a
 * background thread.
 */
using System;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using System.Web.Mvc;
using Models.Base;
using ERPWeb.Controllers;
using Models.Housing;
using BLL.Housing.Services;
using System.Linq;
using System.Threading;
using System.Collections.Generic;

namespace ERPWeb.Areas.Housing.Controllers
{
    public class ChangeEmployeesHousingController : BaseController
    {
        #region Fields

        private readonly IHousingTransactionService _housingTransactionService;
        private readonly IHousingLookupService _housingLookupService;

        #endregion

        #region Ctor

        public ChangeEmployeesHousingController(IHousingTransactionService housingTransactionService, IHousingLookupService housingLookupService)
        {
            _housingTransactionService = housingTransactionService;
            _housingLookupService = housingLookupService;
        }

        #endregion

        #region Main

        [Audit]
        public ActionResult Index()
        {
            // Opening the page needs privilege 8008; without it the UnAuthorized view is returned
            // instead.
            if (!CheckAuthorization(8008))
            {
                return View(UnAuthorized);
            }

            return View();
        }

        #endregion

        #region Action Methods

        /// <summary>
        /// Houising Building Lookup
        /// </summary>
        public ActionResult Buildings_Read([DataSourceRequest] DataSourceRequest request)
        {
            // ToDataSourceResult applies the grid's request, such as paging, to the returned
            // building list before it is sent as JSON.
            var result = _housingLookupService.GetHousingBuildings();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Housing Building Rooms Lookup
        /// </summary>
        public ActionResult BuildingRooms_Read([DataSourceRequest] DataSourceRequest request, string buildingCode)
        {
            // With no building selected, the result is an empty list and the service is not
            // called. A selected code is passed to GetStaffRooms with a null room number.
            var result = !string.IsNullOrEmpty(buildingCode)
                         ? _housingLookupService.GetStaffRooms(buildingCode, null)
                         : new List<StaffRoomModel>();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult RoomEmployees_Read([DataSourceRequest] DataSourceRequest request, string roomCode)
        {
            // The user's sections are joined into one comma-separated string, so sections 10 and
            // 20 become "10,20". That string goes with the room number into GetAll; an empty room
            // code returns no rows instead.
            var model = new HousingTransactionModel()
            {
                RoomNumber = roomCode,
                SectionCode = (string.Join(",", CurrentUser.UserSections))
            };
            var result = !string.IsNullOrEmpty(roomCode)
                       ? _housingTransactionService.GetAll(model, CurrentLanguage)
                       : new List<HousingTransactionModel>();

            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult ChangeEmployeeRoom(HousingTransactionModel model)
        {
            // Changing a room needs privilege 8006, separate from the 8008 that opens the page.
            if (!CheckAuthorization(8006))
            {
                return View(UnAuthorized);
            }
            try
            {
                // The stored record is loaded by Serial, and a missing Serial is read as 0. Its
                // housing type and position then overwrite the posted values, so those two always
                // come from the existing record.
                var oldEntity = _housingTransactionService.GetById(model.Serial.GetValueOrDefault(), CurrentLanguage);
                model.HousingTypeCode = oldEntity.HousingTypeCode;
                model.Position = oldEntity.Position;
                // The housing date is the current UTC time passed through GetClientDateTime, not a
                // value from the form.
                model.HousingDate = GetClientDateTime(DateTime.UtcNow);
                // Rooms log
                var oldRoom = default(StaffRoomModel);
                var newRoom = default(StaffRoomModel);
                // Room snapshots are taken before Save, and only when auditing is on and the room
                // number actually changes. Otherwise both stay null and LogDataSave adds no room
                // entries.
                if (AppSettings.AuditingDataEnabled && oldEntity.RoomNumber != model.RoomNumber)
                {
                    oldRoom = _housingLookupService.GetStaffRooms(null, oldEntity.RoomNumber).FirstOrDefault();
                    newRoom = _housingLookupService.GetStaffRooms(null,model.RoomNumber).FirstOrDefault();
                }

                _housingTransactionService.Save(model);
                bool result;
                string message;
                // The outcome of Save is read from the service's OperationResult property right
                // after the call.
                if (_housingTransactionService.OperationResult > 0)
                {
                    result = true;
                    message = global::Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    result = false;
                    // Non-positive results pick a message: -2 selects the
                    // employee-already-assigned text, -1 the room-full text, and any other value,
                    // including 0, the general save-failed text.
                    switch (_housingTransactionService.OperationResult)
                    {
                        case -2:
                            message = global::Models.Housing.Resources.HousingTransactionRes.MsgEmployeeIsAssignedToRoom;
                            break;
                        case -1:
                            message = global::Models.Housing.Resources.HousingTransactionRes.MsgRoomIsFull;
                            break;
                        default:
                            message = global::Models.Base.Resources.ValidationMessageRes.SaveFailed;
                            break;
                    }
                }

                if (result && AppSettings.AuditingDataEnabled)
                {
                    LogDataSave(oldEntity, model, oldRoom, newRoom);
                }

                return Json(new Pair<bool, string>(result, message));
            }
            catch (Exception ex)
            {
                // Any exception is logged and falls through to the general-error JSON below, so a
                // failure still ends in a Pair of false and a message.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.ERROR,
                    "Save Housing Transaction Error");
            }
            return Json(new Pair<bool, string>(false, global::Models.Base.Resources.ValidationMessageRes.GeneralError));
        }

        /// <summary>
        /// Builds the audit entries for a room change. The request, user code and both connection
        /// strings are read into locals on the request thread, and the background thread works from
        /// these captured values.
        /// </summary>
        private void LogDataSave(HousingTransactionModel oldEntity, HousingTransactionModel newEntity, StaffRoomModel oldRoom, StaffRoomModel newRoom)
        {
            var request = HttpContext.Request;
            var currentUser = CurrentUser.UserCode;
            var connection = ConnectionString;
            var loggingConnection = LoggingConnectionString;
            // The rooms are read again here, after Save, to get their post-save state. Each one
            // pairs with its pre-save snapshot as the new and old value.
            var oldRoom2 = default(StaffRoomModel);
            var newRoom2 = default(StaffRoomModel);
            if (oldRoom != null)
            {
                oldRoom2 = _housingLookupService.GetStaffRooms(null, oldRoom.RoomNumber).FirstOrDefault();
            }
            if (newRoom != null)
            {
                newRoom2 = _housingLookupService.GetStaffRooms(null, newRoom.RoomNumber).FirstOrDefault();
            }
            // The thread runs as a background thread and is not awaited, so the response does not
            // wait for LogAsync. The first entry always records the employee's housing record; the
            // remarks name the employee code in English and Arabic.
            var thread = new Thread(t =>
            {
                string remarks = string.Format("Change Housing for Employee {0}", oldEntity.EmployeeCode);
                string remarksAr = string.Format("تغيير السكن للموظف {0}", oldEntity.EmployeeCode);
                var logs = new List<LoggingModel>
                {
                    new LoggingModel()
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    }
                };
                // A room entry is added only when both the before and after lookups found that
                // room, so one change yields one, two or three entries.
                if (oldRoom != null && oldRoom2 != null)
                {
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = oldRoom2,
                        OldEntity = oldRoom,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }
                if (newRoom != null && newRoom2 != null)
                {
                    logs.Add(new LoggingModel()
                    {
                        NewEntity = newRoom2,
                        OldEntity = newRoom,
                        Remarks = remarks,
                        RemarksAr = remarksAr,
                        AuditType = AuditTypes.Update
                    });
                }

                LogAsync(request, currentUser, SystemMenus.HousingTransaction, logs, connection, loggingConnection);
            })
            { IsBackground = true };
            thread.Start();
        }

        public ActionResult RoomDetails(string roomNumber)
        {
            // Shows the first room matching the number; if none matches, the partial view gets a
            // null model.
            var model = _housingLookupService.GetStaffRooms(null, roomNumber).FirstOrDefault();
            return PartialView(model);
        }

        public ActionResult EmployeeDetails(int serial)
        {
            var trans = new HousingTransactionModel() { Serial = serial };
            var model = _housingTransactionService.GetById(trans, CurrentLanguage);
            return PartialView(model);
        }

        #endregion
    }
}
