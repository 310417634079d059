/*
 * Manages news items directly through a NewsRepository that each action builds from the connection
 * string and the current language. Every public action first calls CommonHelper.CheckAuthorization
 * and returns the UnAuthorized view when it fails. Save and Delete count the operation as
 * successful when the repository's OperationResult is greater than zero. When
 * AppSettings.AuditingDataEnabled is on, the stored entity is read before the change. Only after a
 * successful change do LogDataSave or LogDataDelete pass the old and new state to LogAsync on a
 * background thread. The old entity therefore has to be read before Edit or Delete runs.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using Models.Payroll;
using DALTATOWeb.Helper;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
namespace ERPWeb.Controllers
{
    public class NewsController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization((int)Privilege.ViewNews))
            {
                return View(UnAuthorized);
            }
            return View();
        }

        /// <summary>
        /// GetAll loads every news row, and ToDataSourceResult then pages, sorts and filters the
        /// list in memory according to the grid request.
        /// </summary>
        public ActionResult News_Read([DataSourceRequest]DataSourceRequest request)
        {
            if (!CommonHelper.CheckAuthorization((int)Privilege.ViewNews))
            {
                return View(UnAuthorized);
            }
            var dataRepository = new NewsRepository(ConnectionString, CurrentLanguage);

            var result = dataRepository.GetAll();
            return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {

            // Without an id the caller needs CreateNews; with one the caller needs EditNews.
            if (!CommonHelper.CheckAuthorization(id == null ? (int)Privilege.CreateNews : (int)Privilege.EditNews))
            {
                return View(UnAuthorized);
            }

            NewsModel ent;

            // Stamps use the client's local time derived from UTC, and the Hijri date is stored
            // alongside, computed from the same instant.
            DateTime dNow = GetClientDateTime(DateTime.UtcNow);
            NewsRepository dataRepository = new NewsRepository(this.ConnectionString, CurrentLanguage);
            if (id != null)
            {
                // For an edit, only the modification fields are stamped on the loaded entity
                // before the form is shown; the creation fields keep their stored values.
                ent = dataRepository.GetById((int)id);
                ent.ModificationDate = dNow;
                ent.ModificationDateHijri = DateUtilities.ConvertDateToHijri(dNow);
                ent.ModifiedBy = CurrentUser.UserCode;
                ent.ModifiedBy = CurrentUser.UserCode;
                ent.ModificationDate = dNow;
                ent.ModificationDateHijri = DateUtilities.ConvertDateToHijri(dNow);


            }
            else
            {
                // A new model carries only the creation stamp and creator; NewsCode stays null,
                // which the post later reads as create.
                ent = new NewsModel();
                ent.CreationDate = dNow;
                ent.CreationDateHijri = DateUtilities.ConvertDateToHijri(dNow);
                ent.CreatedBy = CurrentUser.UserCode;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(ent);
            }
            return View(ent);
        }

        [HttpPost]
        public ActionResult Save(NewsModel model)
        {
            // The post checks the same create or edit privilege as the GET.
            if (!CommonHelper.CheckAuthorization(model.NewsCode == null ? (int)Privilege.CreateNews : (int)Privilege.EditNews))
            {
                return View(UnAuthorized);
            }

            if (!ModelState.IsValid)
            {
                return Json(new { success = false, message = GetModelError() });
            }
            // Whether this is an edit is decided from NewsCode before saving, because once Add
            // writes the new key into NewsCode the two cases can no longer be told apart from the
            // model.
            var isEdit = model.NewsCode != null;
            NewsModel oldEntity = null;

            NewsRepository dataRepository = new NewsRepository(ConnectionString, CurrentLanguage);

            // The previous row is read only for audited edits and before Edit overwrites it; for
            // creates oldEntity stays null, which LogDataSave reads as a create.
            if (isEdit && AppSettings.AuditingDataEnabled)
            {
                oldEntity = dataRepository.GetById((int)model.NewsCode);
            }


            try
            {
                if (model.NewsCode != null)
                {
                    dataRepository.Edit(model);
                }
                else
                {
                    // Add returns the new key, which is stored in the model so the audit step can
                    // reload the saved row by that key.
                    model.NewsCode = dataRepository.Add(model);
                }
                // An OperationResult of zero or less returns SaveFailed and writes no audit entry.
                if (dataRepository.OperationResult > 0)
                {
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // At this point NewsCode holds either the edited key or the key that Add
                        // just returned.
                        LogDataSave((int)model.NewsCode, oldEntity);
                    }
                    return Json(new { success = true, message = ValidationMessageRes.SaveSuccess });

                }
                else
                {
                    return Json(new { success = false, message = ValidationMessageRes.SaveFailed });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and execution falls through to the general-error JSON.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save News  Type Error");
            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization((int)Privilege.DeleteNew))
            {
                return View(UnAuthorized);
            }
            try
            {
                var dataRepository = new NewsRepository(this.ConnectionString, CurrentLanguage);

                NewsModel oldEntity = null;

                if (AppSettings.AuditingDataEnabled)
                {
                    // The row is captured before Delete runs, so the audit entry still has the
                    // removed data.
                    oldEntity = dataRepository.GetById(id);
                }

                dataRepository.Delete(id);

                bool operationSucceded;
                string message;
                if (dataRepository.OperationResult > 0)
                {

                    operationSucceded = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    operationSucceded = false;
                    message = ValidationMessageRes.DeleteFailed;
                }


                // The delete audit is written only when the repository reports success and
                // auditing is on.
                if (operationSucceded && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }
                return Json(new { success = operationSucceded, message = message });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete News Error");

            }

            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }



        /// <summary>
        /// The request, user code and both connection strings are copied into locals on the request
        /// thread, so the background thread uses these values and does not read the controller's
        /// context itself.
        /// </summary>
        private void LogDataSave(int newsCode, NewsModel oldEntity)
        {

            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = this.ConnectionString;
            var loggingConnectionString = this.LoggingConnectionString;

            var dataRepository = new NewsRepository(connectionString, CurrentLanguage);

            // The saved row is reloaded synchronously so the log records what was stored rather
            // than what was posted.
            var newEntity = dataRepository.GetById(newsCode);



            // The background thread lets the response return without waiting for logging, and
            // IsBackground keeps the thread from holding the process open; the caller is never
            // told whether logging succeeded.
            Thread thread = new Thread(delegate (object t)
            {
                // A null oldEntity produces create remarks and AuditTypes.Create; otherwise the
                // entry is an edit pairing the old and new entities.
                var model = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting News  " : "Updating News",
                    RemarksAr = oldEntity == null ? " اضافة الاخبار " : "تعديل الخبر",
                    AuditType = oldEntity == null ? Models.Base.AuditTypes.Create : Models.Base.AuditTypes.Edit,
                };


                LogAsync(request, userCode, SystemMenus.News, new List<LoggingModel>() { model }, connectionString, loggingConnectionString);
            })
            {
                IsBackground = true
            };

            thread.Start();
        }
        /// <summary>
        /// Follows the same capture-then-thread pattern as LogDataSave, but records only the
        /// removed entity as a Delete entry.
        /// </summary>
        private void LogDataDelete(NewsModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = this.ConnectionString;
            var loggingConnectionString = this.LoggingConnectionString;

            Thread thread = new Thread(delegate (object t)
            {
                var remarks = "Removing News";
                var remarksAr = "حذف الخبر";
                var logData = new List<LoggingModel>();
                var model = new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = remarks,
                    RemarksAr = remarksAr,
                    AuditType = Models.Base.AuditTypes.Delete
                };

                logData.Add(model);

                LogAsync(request, userCode, SystemMenus.News, logData, connectionString, loggingConnectionString);
            })
            {
                IsBackground = true
            };

            thread.Start();

        }
    }
}
