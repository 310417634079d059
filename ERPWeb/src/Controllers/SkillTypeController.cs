/*
 * Maintains skill type records through a grid page, an add/edit form and a delete action, with
 * JSON replies for grid and form calls. Each action first checks its own permission code and
 * builds a fresh SkillTypeRepository for the request. Save and Delete judge success by the
 * repository's OperationResult after the call. When data auditing is on, they read the stored
 * record before changing it and hand it to LogDataSave or LogDataDelete, which write the audit
 * entry on a background thread. Two further read endpoints return skill type lists as JSON.
 */
using BLL.Base;
using BLL.Common;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using Models.Common.Resources;
using System;
using System.Web.Mvc;

namespace ERPWeb.Controllers
{
    public class SkillTypeController : BaseController
    {
        #region Actions

        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(1340))
                return View(UnAuthorized);

            return View();
        }

        public ActionResult SkillType_Read([DataSourceRequest] DataSourceRequest request)
        {
            var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);
            // ToDataSourceResult applies the grid's paging, sorting and filtering from request to
            // the full list. AllowGet lets the grid read with GET.
            return Json(skillTypeRepo.GetAll().ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region Page methods

        /// <summary>
        /// Builds the form model, checking permission 1341 for a new record and 1342 for an
        /// existing one. An existing record gets its modification fields set to now and the current
        /// user; a new one gets its creation fields instead.
        /// </summary>
        public ActionResult Save(int? id)
        {
            if (!CommonHelper.CheckAuthorization(id == null ? 1341 : 1342))
                return View(UnAuthorized);

            SkillTypeModel model;
            // The client's local time, derived from UTC.
            var today = GetClientDateTime(DateTime.UtcNow);
            var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);

            if (id != null)
            {
                model = skillTypeRepo.GetById((int)id);
                model.ModificationDate = today;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModifiedBy = CurrentUser.UserCode;
                model.ModificationDate = today;
            }
            else
            {
                model = new SkillTypeModel();
                model.CreationDate = today;
                model.CreatedBy = CurrentUser.UserCode;
            }

            // AJAX callers receive the form as a partial view without layout; direct navigation
            // receives the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        /// <summary>
        /// Inserts or updates from the posted form, where a null SkillTypeCode means insert.
        /// Permission 1344 is checked in both cases.
        /// </summary>
        [HttpPost]
        public ActionResult Save(SkillTypeModel model)
        {
            if (!CommonHelper.CheckAuthorization(1344))
                return View(UnAuthorized);

            // Validation failures return the model error text with success false, and nothing is
            // saved.
            if (!ModelState.IsValid)
                return Json(new { success = false, msg = GetModelError() });

            var isUpdate = model.SkillTypeCode != null;
            SkillTypeModel oldEntity = null;
            var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);

            // The stored record is read before editing so the audit entry can hold both the old
            // and the new values. On insert, oldEntity stays null, which LogDataSave treats as an
            // INSERT.
            if (isUpdate && AppSettings.AuditingDataEnabled)
                oldEntity = skillTypeRepo.GetById((int)model.SkillTypeCode);

            try
            {
                // Add returns the new key, which is written back to the model so the audit step
                // can reload the saved row by its code.
                if (model.SkillTypeCode != null)
                    skillTypeRepo.Edit(model);
                else
                    model.SkillTypeCode = skillTypeRepo.Add(model);

                bool success;
                string msg;

                // A positive OperationResult means the repository applied the change. Only then is
                // the audit entry written.
                if (skillTypeRepo.OperationResult > 0)
                {
                    success = true;
                    msg = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave((int)model.SkillTypeCode, oldEntity);
                }
                else
                {
                    success = false;
                    msg = ValidationMessageRes.SaveFailed;
                }
                return Json(new { success, msg });
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the DataBase category and answered with GeneralError
                // below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase, "Save Skill Type Error");
            }

            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Deletes a skill type by id, unless an employee skill still refers to it.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!CommonHelper.CheckAuthorization(1343))
                return View(UnAuthorized);

            try
            {
                var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);
                SkillTypeModel oldEntity = null;

                // The record is read before deletion, since it cannot be fetched once removed.
                if (AppSettings.AuditingDataEnabled)
                    oldEntity = skillTypeRepo.GetById(id);

                bool success;
                string msg;

                // A type still in use is refused with its own message, and nothing is deleted.
                if (skillTypeRepo.CheckIfUseInEmployeeSkill(id))
                {
                    success = false;
                    msg = SkillTypeRes.MsgSkillTypeRelatedWithEmployeeSkill;
                    return Json(new { success, msg });
                }
                skillTypeRepo.Delete(id);

                if (skillTypeRepo.OperationResult > 0)
                {
                    success = true;
                    msg = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    msg = ValidationMessageRes.DeleteFailed;
                }

                // The audit entry is written only after a successful delete.
                if (success && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);

                return Json(new { success, msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.DataBase, "Delete Skill Type Error");
            }

            return Json(new { success = false, msg = ValidationMessageRes.GeneralError });
        }

        #endregion

        #region Auditing

        /// <summary>
        /// Reloads the saved record on the request thread as the new value. A background thread
        /// then writes one audit entry: INSERT when oldEntity is null, UPDATE otherwise.
        /// </summary>
        private void LogDataSave(int SkillTypeCode, SkillTypeModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var logConnectionString = LoggingConnectionString;

            var serviceTypeRepo = new SkillTypeRepository(connectionString, CurrentLanguage);
            var newEntity = serviceTypeRepo.GetById(SkillTypeCode);

            var th = new System.Threading.Thread(t =>
            {
                var title = oldEntity == null ? "Inserting Skill Type  " : "Updating Skill Type";
                var titleAr = oldEntity == null ? " اضافة نواع المهارة " : "تعديل نواع المهارة";

                var log = new LoggingModel { OldEntity = oldEntity, NewEntity = newEntity, Remarks = title, RemarksAr = titleAr, AuditType = oldEntity == null ? AuditTypes.INSERT : AuditTypes.UPDATE };

                LogAsync(request, userCode, SystemMenus.SkillType, new System.Collections.Generic.List<LoggingModel> { log }, connectionString, logConnectionString);
            });
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Writes one DELETE audit entry carrying the removed record, on a background thread so the
        /// response does not wait for it.
        /// </summary>
        private void LogDataDelete(SkillTypeModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var logConnectionString = LoggingConnectionString;

            var th = new System.Threading.Thread(t =>
            {
                var title = "Removing Skill Type";
                var titleAr = "حذف نواع المهارة";

                var logList = new System.Collections.Generic.List<LoggingModel>();
                logList.Add(new LoggingModel { OldEntity = oldEntity, Remarks = title, RemarksAr = titleAr, AuditType = AuditTypes.DELETE });

                LogAsync(request, userCode, SystemMenus.SkillType, logList, connectionString, logConnectionString);
            });
            th.IsBackground = true;
            th.Start();
        }

        #endregion

        /// <summary>
        /// Returns the repository's GetSkillType list as JSON, readable with GET.
        /// </summary>
        public JsonResult GetSkillType()
        {
            var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);
            var skillType = skillTypeRepo.GetSkillType();
            return Json(skillType, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Grid data source over the display-name list, with paging, sorting and filtering taken
        /// from request.
        /// </summary>
        public ActionResult SkillTypeName_Read([DataSourceRequest] DataSourceRequest request)
        {
            var skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);
            return Json(skillTypeRepo.GetAllDisplyName().ToDataSourceResult(request), JsonRequestBehavior.AllowGet); }
    }
}
