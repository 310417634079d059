/*
 * Manages the quality standard lookup through a grid read, a create/edit form, save and delete
 * posts, and a plain JSON list for other screens. Each action builds its own repository on the
 * main connection. Save and delete read the repository's OperationResult after the call to decide
 * success and choose a localized message. Two private helpers build an audit LoggingModel on a
 * background thread and pass it to LogAsync under the quality admin menu. Exceptions in save and
 * delete are logged and answered with a general-error JSON rather than rethrown.
 */
using BLL.Base;
using BLL.Common;
using Kendo.Mvc.Extensions;
using Models.Base;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class QualityStandardController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)CommonPrivileges.Search))
                return View(UnAuthorized);
            return View();
        }

        public ActionResult QualityStandard_Read([Kendo.Mvc.UI.DataSourceRequest] Kendo.Mvc.UI.DataSourceRequest request)
        {
            QualityStandardRepository qualityQualityStandardRepository = new QualityStandardRepository(this.ConnectionString, this.CurrentLanguage);
            // GetAll loads every standard, and ToDataSourceResult then pages, sorts and filters in
            // memory according to the grid request.
            return Json(qualityQualityStandardRepository.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // The same form serves both create and edit, so the required privilege depends on the
            // id. With no id the user needs Add, and with an id the user needs Edit.
            CommonPrivileges privilege = (!id.HasValue) ? CommonPrivileges.Add : CommonPrivileges.Edit;
            if (!CheckAuthorization((int)privilege))
                return View(UnAuthorized);

            QualityStandardModel QualityStandardModel;

            QualityStandardRepository QualityStandardRepository = new QualityStandardRepository(this.ConnectionString, this.CurrentLanguage);
            if (id.HasValue)
            {
                // When editing, the form is filled from the stored record. When creating, it
                // starts from an empty model whose QualityStandardCode stays null, and that null
                // value is what the post uses to choose Add.
                QualityStandardModel = QualityStandardRepository.GetById(id.Value);
            }
            else
            {
                QualityStandardModel = new QualityStandardModel();
            }

            if (Request.IsAjaxRequest())
                return PartialView(QualityStandardModel);
            return View(QualityStandardModel);
        }

        [HttpPost]
        public ActionResult Save(QualityStandardModel model)
        {
            // The post checks the Save privilege, whichever of Add or Edit opened the form.
            if (!CheckAuthorization((int)CommonPrivileges.Save))
                return View(UnAuthorized);

            // Validation failures are returned as JSON carrying the model errors, and no
            // repository call is made.
            if (!ModelState.IsValid)
            {
                return Json(new { Success = false, Message = GetModelError() });
            }
            try
            {
                QualityStandardRepository QualityStandardRepository = new QualityStandardRepository(this.ConnectionString, this.CurrentLanguage);
                // A QualityStandardCode with a value means an existing record to update. A null
                // code means a new record to insert.
                if (model.QualityStandardCode.HasValue)
                {
                    QualityStandardRepository.Edit(model);
                }
                else
                {
                    QualityStandardRepository.Add(model);
                }

                bool Success;
                string Message;

                // OperationResult is read after Edit or Add. A value above zero gives SaveSuccess,
                // and zero or below gives SaveFailed.
                if (QualityStandardRepository.OperationResult > 0)
                {
                    Success = true;
                    Message = Models.Base.Resources.ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    Success = false;
                    Message = Models.Base.Resources.ValidationMessageRes.SaveFailed;
                }

                return Json(new { Success, Message });
            }
            catch (Exception exp)
            {
                // Any exception from the repository is logged, and the action falls through to the
                // GeneralError response.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Database, "Save Quality Standard Type Error", false);
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds an insert or update audit entry for one quality standard. A null oldEntity means
        /// an insert; otherwise oldEntity holds the record as it was before the change. The new
        /// state is read back by code inside the thread.
        /// </summary>
        private void LogDataSave(int qualityStandardCode, QualityStandardModel oldEntity)
        {
            // Request, user and connection strings are copied into locals so the thread body works
            // from these captured values rather than reading them from the controller.
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = this.ConnectionString;
            var loggingConnectionString = this.LoggingConnectionString;


            var LogAsyncThread = new Thread(delegate (object t)
            {
                // The thread builds its own repository from the captured connection string and
                // re-reads the saved record to fill NewEntity.
                QualityStandardRepository currentRepository = new QualityStandardRepository(connectionString, CurrentLanguage);

                var newEntity = currentRepository.GetById(qualityStandardCode);

                LoggingModel log = new LoggingModel();

                log.NewEntity = newEntity;
                log.OldEntity = oldEntity;
                log.Remarks = oldEntity == null ? "Inserting new Quality Standard" : "Updating Quality Standard";
                log.RemarksAr = oldEntity == null ? "إضافة معيار الجودة " : "تعديل معيار الجودة";
                // Remarks, RemarksAr and AuditType all depend on the same oldEntity null test, so
                // the three fields always agree on insert versus update.
                log.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                var lst1 = new List<LoggingModel> { log };

                LogAsync(request, userCode, SystemMenus.M_AdminMenu_qulity, lst1, connectionString, loggingConnectionString);

            });


            // Because this is a background thread, it does not keep the process alive once
            // started.
            LogAsyncThread.IsBackground = true;
            LogAsyncThread.Start();
        }

        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CheckAuthorization((int)CommonPrivileges.Delete))
                return View(UnAuthorized);
            try
            {
                QualityStandardRepository QualityStandardRepository = new QualityStandardRepository(this.ConnectionString, this.CurrentLanguage);
                QualityStandardRepository.Delete(id);
                bool Success;
                string Message;

                // As with save, an OperationResult above zero maps to DeleteSuccess, and anything
                // else maps to DeleteFailed.
                if (QualityStandardRepository.OperationResult > 0)
                {
                    Success = true;
                    Message = Models.Base.Resources.ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    Success = false;
                    Message = Models.Base.Resources.ValidationMessageRes.DeleteFailed;
                }
                return Json(new { Success, Message });
            }
            catch (Exception exp)
            {
                // A failed delete is logged, and the action falls through to GeneralError.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Database, "Delete Qualit yStandard  Error", false);
            }
            return Json(new { Success = false, Message = Models.Base.Resources.ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds a delete audit entry that holds only the old record. NewEntity is left unset, and
        /// no repository call is made on the thread.
        /// </summary>
        private void LogDataDelete(QualityStandardModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = this.ConnectionString;
            var loggingConnectionString = this.LoggingConnectionString;


            var LogAsyncThread = new Thread(delegate (object t)
            {
                LoggingModel log = new LoggingModel();

                log.OldEntity = oldEntity;
                log.Remarks = "Removing Quality Standard";
                log.RemarksAr = "حذف معيار الجودة";
                log.AuditType = AuditTypes.Delete;

                var lst = new List<LoggingModel>()
                 {
                         log,
                 };
                LogAsync(request, userCode, SystemMenus.M_AdminMenu_qulity, lst, connectionString, loggingConnectionString);

            });


            LogAsyncThread.IsBackground = true;
            LogAsyncThread.Start();
        }

        public JsonResult GetQualityStandard()
        {
            QualityStandardRepository QualityStandardRepository = new QualityStandardRepository(this.ConnectionString, this.CurrentLanguage);
            // The full list is returned as a plain JSON array without Kendo paging, for callers
            // that need every standard.
            var QualityStandardTypeModelList = QualityStandardRepository.GetAll();
            return Json(QualityStandardTypeModelList, JsonRequestBehavior.AllowGet);
        }
    }
}
