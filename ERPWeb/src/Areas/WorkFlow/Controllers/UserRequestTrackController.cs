/*
 * Manages user request tracks through an MVC controller. Index and the GET Save check a privilege,
 * load security groups into ViewBag and render a view. The grid reads tracks from
 * EmployeeTrackRepository. The POST Save adds or edits a track only when the repository reports
 * the user has no other store track, and Delete removes a track. Both report their outcome as JSON
 * with success and Msg fields. When data auditing is on, both read the entity before the change
 * and, after a successful change, hand the old and new state to a logger running on a background
 * thread.
 */
using BLL.Base;
using BLL.Common;
using BLL.WorkFlow;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.WorkFlow;
using Models.WorkFlow.Resources;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;

namespace ERPWeb.Areas.WorkFlow.Controllers
{
    public class UserRequestTrackController : BaseController
    {
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)WorkFlowPrivileges.ViewUserRequestTrack))
                return View(UnAuthorized);

            // The group list is loaded for the current user's code and passed to the view through
            // ViewBag.
            ViewBag.Groups = new BLL.Common.SecurityGroupRepository(ConnectionString, CurrentLanguage).GetAll(CurrentUser.UserCode);
            return View();
        }

        public ActionResult UserRequestTrack_Read([DataSourceRequest] DataSourceRequest request, int? userId)
        {
            // A null userId is passed straight through to the repository. ToDataSourceResult then
            // applies the grid's paging, sorting and filtering from the request, and AllowGet lets
            // the grid fetch this with GET.
            var lstData = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetAllUserTrack(userId);
            return Json(lstData.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // The privilege depends on whether an id is given: Save(5) needs
            // UpdateUserRequestTrack, while Save() with no id needs AddUserRequestTrack.
            WorkFlowPrivileges requiredPrivilege = id != null ? WorkFlowPrivileges.UpdateUserRequestTrack : WorkFlowPrivileges.AddUserRequestTrack;
            if (!CheckAuthorization((int)requiredPrivilege))
                return View(UnAuthorized);

            ViewBag.Groups = new BLL.Common.SecurityGroupRepository(ConnectionString, CurrentLanguage).GetAll(CurrentUser.UserCode);

            // These are the tracks for request type 28 with false as the second argument; new
            // models below are given the same request type 28.
            ViewBag.StoreTrackRequest = new TrackRepository(ConnectionString, CurrentLanguage).GetTracksByRequestType(28, false);
            EmployeeTrackRepository repository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage );
            EmployeeTrackModel model;
            if (id != null)
            {
                model = repository.GetById((int)id);
                SecurityUserRepository userRepo = new SecurityUserRepository(ConnectionString, CurrentLanguage);
                // GroupId is filled from the security group of the track's user so the group
                // selector starts on that group; a null UserId is looked up as 0.
                model.GroupId = userRepo.GetById(model.UserId.GetValueOrDefault()).SecurityGroupCode;
            }
            else
            {
                model = new EmployeeTrackModel();
                model.RequestTypeId = 28;
            }

            // AJAX callers get only the partial markup, for example for a popup, while direct
            // requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }


        [HttpPost]
        public ActionResult Save(EmployeeTrackModel userTrack)
        {
            // One fixed privilege code is checked here for both adds and edits.
            if (!CheckAuthorization(3017))
            {
                return View(UnAuthorized);
            }
            EmployeeTrackModel oldEntity = null;

            // For edits with auditing on, the stored record is read before saving so the log can
            // show before and after. For adds it stays null, which LogDataSave treats as an Add.
            if (userTrack.EmployeeTrackId != null && AppSettings.AuditingDataEnabled)
            {
                oldEntity = new EmployeeTrackRepository(ConnectionString, CurrentLanguage).GetById((int)userTrack.EmployeeTrackId);
            }

            try
            {
                using (EmployeeTrackRepository repository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage))
                {

                    // The check is given the track's own id (null for a new track) and the user id
                    // (0 if null). When it returns false, nothing is saved and a failure message
                    // is returned at once.
                    if (repository.UserNotHaveStoreTrack(userTrack.EmployeeTrackId, userTrack.UserId.GetValueOrDefault()))
                    {
                        if (userTrack.EmployeeTrackId != null)
                        {
                            repository.EditUserTrack(userTrack);
                        }
                        else
                        {
                            // The new id is written back onto the model so that the audit step can
                            // reread the saved row by id.
                            userTrack.EmployeeTrackId = repository.AddUserTrack(userTrack);
                        }
                    }
                    else
                    {
                        return Json(new { success = false, Msg = EmployeeTrackRes.UserHaveStoreRequestTrack });
                    }


                    bool operationResult;
                    string message;
                    // A save counts as successful when OperationResult is zero or more, whereas
                    // Delete requires it to be above zero.
                    if (repository.OperationResult >= 0)
                    {
                        operationResult = true;
                        message = ValidationMessageRes.SaveSuccess;
                    }
                    else //Failed
                    {
                        operationResult = false;
                        message = ValidationMessageRes.SaveFailed;
                    }

                    //Log Data
                    if (operationResult == true && AppSettings.AuditingDataEnabled)
                    {
                        EmployeeTrackModel newEntity = repository.GetById((int)userTrack.EmployeeTrackId);
                        LogDataSave(newEntity, oldEntity);
                    }

                    return Json(new { success = operationResult, Msg = message });
                }
            }
            catch (Exception ex)
            {
                // After the exception is logged, control falls through to the general error
                // response below; the successful path has already returned inside the using block.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save User Track Error");
            }
            return Json(new { success = false, Msg = ValidationMessageRes.GeneralError });
        }

        private void LogDataSave(EmployeeTrackModel newEntity, EmployeeTrackModel oldEntity)
        {
            // The request, user code and connection strings are read here on the request thread
            // and captured, so the background delegate uses these copies instead of reading
            // controller properties later.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            System.Threading.Thread threadObj = new System.Threading.Thread(
             delegate (object t)
             {
                 LoggingModel logModel = new LoggingModel();
                 logModel.NewEntity = newEntity;
                 logModel.OldEntity = oldEntity;
                 // With a null oldEntity the remarks name newEntity.UserId and the entry is an
                 // Add; otherwise they name oldEntity.UserId and the entry is an Update.
                 logModel.Remarks = oldEntity == null ? $"Inserting new Track for User {newEntity.UserId}" : $"Updating Track for User {oldEntity.UserId}";
                 logModel.RemarksAr = oldEntity == null ? $"إضافة مسار جديد للمستخدم {newEntity.UserId}" : $"تعديل مسار للمستخدم {oldEntity.UserId}";
                 logModel.AuditType = oldEntity == null ? AuditTypes.Add : AuditTypes.Update;

                 LogAsync(request, userCode, SystemMenus.UserRequestTrack, new List<LoggingModel> { logModel },
                 connectionString, loggingConnectionString);



             }
         );
            // As a background thread, the logger does not keep the process alive at shutdown, and
            // the response is returned without waiting for logging to finish.
            threadObj.IsBackground = true;
            threadObj.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deleting checks its own fixed privilege code.
            if (!CheckAuthorization(3016))
                return View(UnAuthorized);

            try
            {
                EmployeeTrackRepository repository = new EmployeeTrackRepository(ConnectionString, CurrentLanguage);

                EmployeeTrackModel oldEntity = null;
                if (AppSettings.AuditingDataEnabled)
                {
                    oldEntity = repository.GetById(id);
                }

                EmployeeTrackModel updatedRecord = null;
                List<EmployeeTrackModel> deletedRecords = new List<EmployeeTrackModel>();

                // Besides deleting, the repository may return one updated record and a list of
                // removed records through the ref arguments, and these are what get audited.
                repository.Delete(id, ref updatedRecord, ref deletedRecords);

                bool operationResult;
                string message;
                if (repository.OperationResult > 0)
                {
                    operationResult = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    operationResult = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                //Log Data
                if (operationResult == true && AppSettings.AuditingDataEnabled)
                {
                    // The delete log reads oldEntity.UserId, and oldEntity is loaded only when
                    // auditing is on, which is also the only case that reaches this call.
                    LogDataDelete(oldEntity, updatedRecord, deletedRecords);
                }

                return Json(new { success = operationResult, Msg = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Delete User Track Error");
            }
            return Json(new { success = false, Msg = ValidationMessageRes.GeneralError });
        }

        private void LogDataDelete(EmployeeTrackModel oldEntity, EmployeeTrackModel updatedRecord, List<EmployeeTrackModel> deletedRecords)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            System.Threading.Thread threadObj = new System.Threading.Thread(
             delegate (object t)
             {
                 // Every entry in the batch shares these remarks, built from the user of the
                 // record targeted by the delete.
                 string remarks = $"Removing Track for User {oldEntity.UserId}";
                 string remarksAr = $"حذف مسار للمستخدم {oldEntity.UserId}";

                 List<LoggingModel> logModelList = new List<LoggingModel>();

                 // Suppose there is one updated record and two deleted ones. That gives three
                 // entries: one Update holding both old and new state, then two Deletes that each
                 // carry only the removed record as OldEntity.
                 if (updatedRecord != null)
                 {
                     logModelList.Add(new LoggingModel()
                     {
                         NewEntity = updatedRecord,
                         OldEntity = oldEntity,
                         Remarks = remarks,
                         RemarksAr = remarksAr,
                         AuditType = AuditTypes.Update
                     });
                 }

                 foreach (EmployeeTrackModel m in deletedRecords)
                 {
                     logModelList.Add(new LoggingModel()
                     {
                         OldEntity = m,
                         Remarks = remarks,
                         RemarksAr = remarksAr,
                         AuditType = AuditTypes.Delete
                     });
                 }

                 // The entries are written in a single call under the UserRequestTrack menu, using
                 // the values captured on the request thread.
                 LogAsync(request, userCode, SystemMenus.UserRequestTrack, logModelList,
                 connectionString, loggingConnectionString);



             }
         );

            threadObj.IsBackground = true;
            threadObj.Start();
        }
    }
}
