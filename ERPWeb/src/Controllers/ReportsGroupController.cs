/*
 * Serves report groups to a Kendo grid and an edit form, and saves add, edit and delete requests
 * through ReportsGroupRepository. Posted actions answer with JSON objects carrying IsSuccess and
 * ErrorMessage. Each action builds a fresh repository from ConnectionString and CurrentLanguage,
 * and success is judged by the repository's OperationResult being above zero after the call. When
 * AppSettings.AuditingDataEnabled is set, the prior record is read before the change, and after a
 * successful change a background thread passes the old and new entities to LogAsync. Exceptions
 * during save or delete are written to LogInterface and answered with the general error message.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using System.Web;
using System.Web.Mvc;
using BLL.Base;
using BLL.Common;
using BLL.Logging;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;

using Models.Common;
using Models.Personal;
using Models.Logging;
using Models.Payroll;


namespace ERPWeb.Controllers
{
    public class ReportsGroupController : BaseController
    {
        [Audit]

        public ActionResult Index()
        {
            
            return View();
        }

        /// <summary>
        /// Returns every group from GetAll, with the Kendo request applying paging, sorting and
        /// filtering to the list; AllowGet lets the grid read it by GET.
        /// </summary>
        public ActionResult ReportGroup_Read([DataSourceRequest] DataSourceRequest request)
        {
            ReportsGroupRepository ReportsGroupRepo = new ReportsGroupRepository(ConnectionString, CurrentLanguage);
            return Json(ReportsGroupRepo.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);

        }
        /// <summary>
        /// With an id, loads that group for editing; without one, builds an empty model, so the
        /// same form serves both add and edit. Ajax calls get a partial view, other calls the full
        /// page.
        /// </summary>
        public ActionResult Save(int? id)
        {
            ReportsGroupModel ReportsGroupInfo;
            ReportsGroupRepository ReportsGroupRepo = new ReportsGroupRepository(ConnectionString, CurrentLanguage);

            if (id.HasValue)
                ReportsGroupInfo = ReportsGroupRepo.GetById(id.Value);
            else
                ReportsGroupInfo = new ReportsGroupModel() { };


            if (Request.IsAjaxRequest())
                return PartialView(ReportsGroupInfo);
            else
                return View(ReportsGroupInfo);



        }
        /// <summary>
        /// Whether ReportGroupCode has a value decides edit versus insert: a code of 5 edits group
        /// 5, while a null code adds a new group and stores the key that Add returns.
        /// </summary>
        [HttpPost]
        public ActionResult Save(ReportsGroupModel model)
        {
            if (!ModelState.IsValid)
                return Json(new { IsSuccess = false, ErrorMessage = GetModelError() });;

            var isEdit = model.ReportGroupCode.HasValue;
            ReportsGroupModel oldEntity=null;

            ReportsGroupRepository ReportsGroupRepo = new ReportsGroupRepository(ConnectionString, CurrentLanguage);
            

            // The old record must be read before Edit overwrites it, otherwise the audit entry
            // could not show the prior values.
            if (isEdit && AppSettings.AuditingDataEnabled)
                oldEntity = ReportsGroupRepo.GetById(model.ReportGroupCode.Value);

          
            try
            {                
                if (model.ReportGroupCode.HasValue)
                {
                    ReportsGroupRepo.Edit(model);
                }
                else
                {
                    model.ReportGroupCode= ReportsGroupRepo.Add(model);
                }               

                bool Success;
                string Message;


                // An OperationResult of zero or less counts as failure without any exception, so
                // the reply carries SaveFailed.
                if (ReportsGroupRepo.OperationResult > 0)
                {
                    Success = true;
                    Message = ValidationMessageRes.SaveSuccess;

                    

                    // ReportGroupCode has a value here in both branches, either as posted or as
                    // returned by Add, so reading Value is expected to succeed.
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model.ReportGroupCode.Value, oldEntity);

                }
                else
                {
                    Success = false;
                    Message = ValidationMessageRes.SaveFailed;
                }

                return Json(new
                {
                    IsSuccess = Success,
                    ErrorMessage = Message
                });

            }
            catch (Exception exp)
            {
                // The exception is logged but not rethrown; control falls through to the general
                // error reply below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Save Reports Group Error");

            }
            return Json(new { IsSuccess = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {


            try
            {
                ReportsGroupRepository ReportsGroupRepo = new ReportsGroupRepository(ConnectionString, CurrentLanguage);
                ReportsGroupModel oldEntity=null;

                // The record is fetched before deletion, since afterwards there would be nothing
                // left to log as the old entity.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = ReportsGroupRepo.GetById(id);

                ReportsGroupRepo.Delete(id);
                bool Success;
                string Message;

                if (ReportsGroupRepo.OperationResult > 0)
                {
                    Success = true;
                    Message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    Success = false;
                    Message = ValidationMessageRes.DeleteFailed;
                }

                // The delete audit is written only after a successful delete.
                if (Success)
                {


                    if (AppSettings.AuditingDataEnabled)
                        LogDataDelete(oldEntity);

                }

                return Json(new
                {
                    IsSuccess = Success,
                    ErrorMessage = Message
                });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Error, "Delete Report Group  Error");

            }
            return Json(new { IsSuccess = false, ErrorMessage = ValidationMessageRes.GeneralError });
        }

        #region Audit

        /// <summary>
        /// The request, user code and connection strings are copied into locals that the thread
        /// body uses. A null oldEntity marks the entry as an insert, otherwise it is an update.
        /// </summary>
        private void LogDataSave(int ReportsGroupCode, ReportsGroupModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            // IsBackground means the thread does not keep the process alive, and the action
            // returns without waiting for the audit write.
            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                // Reloads the record after the save, so the audit shows the stored state rather
                // than the posted model.
                var newEntity = new ReportsGroupRepository(connectionString, CurrentLanguage).GetById(ReportsGroupCode);

                var entities = new List<LoggingModel>
                               {
                                   new LoggingModel
                                   {
                                       OldEntity = oldEntity,
                                       NewEntity = newEntity,
                                       Remarks =  oldEntity == null ? "Inserting Reports Group " : "Updating Reports Group",
                                       RemarksAr = oldEntity == null ? " اضافة مجموعة التقارير" : "تعديل مجموعة التقارير",
                                       AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                                   }
                               };
                LogAsync(request, userCode, SystemMenus.RemittanceTypes, entities, connectionString, loggingConnectionString);
            }))
                              {
                                  IsBackground = true
                              };
            thread.Start();
        }

        /// <summary>
        /// The delete entry carries only the old entity and sets no new entity.
        /// </summary>
        private void LogDataDelete(ReportsGroupModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(new ParameterizedThreadStart((t) =>
            {
                var remarks = "Removing Reports Group";
                var remarksAr = "حذف مجموعة التقارير";

                var entities = new List<LoggingModel>
                               {
                                   new LoggingModel
                                   {
                                       OldEntity = oldEntity,
                                       Remarks = remarks,
                                       RemarksAr = remarksAr,
                                       AuditType = AuditTypes.Delete
                                   }
                               };

                LogAsync(request, userCode, SystemMenus.RemittanceTypes, entities, connectionString, loggingConnectionString);
            }))
                              {
                                  IsBackground = true
                              };
            thread.Start();
        }
        #endregion
         /// <summary>
         /// Returns the repository's GetReportsGroup result as JSON, readable by GET, separately
         /// from the grid's read action.
         /// </summary>
         public JsonResult GetReportsGroup()
        {
            var ReportsGroup = new ReportsGroupRepository(ConnectionString, CurrentLanguage).GetReportsGroup();

            return Json(ReportsGroup, JsonRequestBehavior.AllowGet);
        }

    }
}
