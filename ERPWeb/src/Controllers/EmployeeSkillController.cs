/*
 * Serves the employee skill screen: a grid read of the current user's skills, create and edit
 * forms, and JSON endpoints that add, edit or delete a skill through EmployeeSkillRepository. Each
 * action that checks a permission code returns the UnAuthorized view when the check fails. Write
 * endpoints answer with success and message fields, reading repo.OperationResult after the
 * repository call to choose the reply. When AppSettings.AuditingDataEnabled is set, entity state
 * is read around each write and passed to a logger method, which builds LoggingModel records and
 * hands them to LogAsync on a background thread.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Common;
using BLL.Base;
using BLL.Common;
using Models.Recruitment.Resources;

namespace ERPWeb.Controllers
{
    public class EmployeeSkillController : BaseController
    {
        [Audit]
        public ActionResult Index()
        {
            if (!CommonHelper.CheckAuthorization(1346))
                return View(UnAuthorized);

            return View();
        }

        [Audit]
        public ActionResult EmployeeSkill_Read([DataSourceRequest] DataSourceRequest request)
        {
            // Passes the signed-in user's code to the repository read; ToDataSourceResult then
            // applies the grid request's paging, sorting and filtering before serialization.
            // AllowGet is needed because Json refuses GET requests without it.
            var repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);

            var data = repo.GetAllBycurentUser(CurrentUser.UserCode);

            return Json(data.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int? id)
        {
            // A null id selects permission 1347 and any id selects 1348, so opening the form with
            // id 5 is checked against 1348; the id is used for nothing else here.
            if (!CommonHelper.CheckAuthorization(id == null ? 1347 : 1348))
                return View(UnAuthorized);


            var clientNow = GetClientDateTime(DateTime.UtcNow);


            EmployeeSkillModel model;
            EmployeeSkillRepository repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);
            SkillTypeRepository skillTypeRepo = new SkillTypeRepository(ConnectionString, CurrentLanguage);

            // Skill types reach the view through ViewBag for its selection list.
            ViewBag.ViewBegSkillType = skillTypeRepo.GetAll();

            // The new model is prefilled with the creation time converted to the client's clock
            // and with the current user as creator, so the form posts them back with the other
            // fields.
            model = new EmployeeSkillModel();
            model.CreationDate = clientNow;
            model.CreatedBy = CurrentUser.UserCode;

            // AJAX callers get the form as a partial view to place into an existing page; other
            // requests get the full view.
            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }

        [HttpPost]
        public ActionResult Save(EmployeeSkillModel model)
        {

            // Posting is checked against 1350, not the code used to open the create form.
            if (!CommonHelper.CheckAuthorization(1350))
                return View(UnAuthorized);


            // Validation errors come back as JSON rather than a view, because the caller reads the
            // success and message shape.
            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            ModelState.Clear();

            var repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);
            try
            {

                #region validate if skill is already exists for same employee
                // A result of -1 means the employee already has this skill; the message is
                // formatted with the posted skill type name as the first argument and the employee
                // code as the second.
                var exists = repo.ValidateAddEmployeeSkills(model);

                if (exists == -1)
                {
                    return Json(new { success = false, message = string.Format(RecruitEmployeeSkillRes.MsgThisSkillHasBeenSelected, model.SkillTypeName, model.EmployeeCode) });
                }
                #endregion


                // Add returns the new key, which is copied onto the model; success is judged by
                // OperationResult, not by that key.
                var employeeSkillCode = repo.Add(model);

                model.EmployeeSkillCode = employeeSkillCode;


                if (repo.OperationResult > 0)
                {
                    var success = true;
                    var message = ValidationMessageRes.SaveSuccess;


                    #region audit for logging
                    // The rows returned for this creator and employee are each logged as a
                    // creation.
                    if (AppSettings.AuditingDataEnabled)
                        LogAddDataSave(repo.GetAllEmployeeLog(model.CreatedBy, model.EmployeeCode));

                    #endregion

                    return Json(new { success = success, message = message });
                }

                return Json(new { success = false, message = ValidationMessageRes.SaveFailed });
            }
            catch (Exception ex)
            {
                // The exception is written to the error log and not rethrown; control falls
                // through to the GeneralError reply below.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Employee Skill Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }


        public ActionResult Edit(int? id)
        {
            if (!CommonHelper.CheckAuthorization(1348))
                return View(UnAuthorized);
            EmployeeSkillModel model;
            var clientNow = GetClientDateTime(DateTime.UtcNow);
            var repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);

            // A null id is looked up as 0 through GetValueOrDefault.
            model = repo.GetById(id.GetValueOrDefault());


            // Modification fields are stamped with the current user and client time before the
            // form is shown, so they return with the post.
            model.ModifiedBy = CurrentUser.UserCode;
            model.ModificationDate = clientNow;
            model.ModifiedBy = CurrentUser.UserCode;
            model.ModificationDate = clientNow;



            if (Request.IsAjaxRequest())
                return PartialView(model);

            return View(model);
        }


        [HttpPost]
        public ActionResult Edit(EmployeeSkillModel model)
        {
            if (!CommonHelper.CheckAuthorization(1350))
                return View(UnAuthorized);


            if (!ModelState.IsValid)
                return Json(new { success = false, message = GetModelError() });

            // A model without EmployeeSkillCode is treated as new; no old entity is then read, and
            // LogDataSave records the change as a creation.
            var isEdit = model.EmployeeSkillCode != null;

            EmployeeSkillModel existEntity = null;

            var repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);

            #region log get exist entity
            // The stored entity has to be read before repo.Edit overwrites it, otherwise the audit
            // would have no previous state to record.
            if (isEdit && AppSettings.AuditingDataEnabled)
                existEntity = repo.GetById(model.EmployeeSkillCode.GetValueOrDefault());

            #endregion

            try
            {

                repo.Edit(model);

                if (repo.OperationResult > 0)
                {
                    var success = true;
                    var message = ValidationMessageRes.SaveSuccess;

                    #region log
                    if (AppSettings.AuditingDataEnabled)
                        LogDataSave(model.EmployeeSkillCode.GetValueOrDefault(), existEntity);
                    #endregion

                    return Json(new { success = success, message = message });
                }
                else if (repo.OperationResult == -1)
                {
                    // An OperationResult of -1 from Edit is the same duplicate-skill case that
                    // Save detects through ValidateAddEmployeeSkills.
                    return Json(new { success = false, message = string.Format(RecruitEmployeeSkillRes.MsgThisSkillHasBeenSelected, model.SkillTypeName, model.EmployeeCode) });
                }
                else
                {
                    return Json(new { success = false, message = ValidationMessageRes.SaveFailed });
                }
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Edit Employee Skill Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }



        [HttpPost]
        public ActionResult Delete(int id)
        {
            // Deletion uses its own permission code, 1349.
            if (!CommonHelper.CheckAuthorization(1349))
                return View(UnAuthorized);

            try
            {
                var repo = new EmployeeSkillRepository(ConnectionString, CurrentLanguage);
                EmployeeSkillModel entity = null;
                #region log get exist entity

                // The entity is read before deletion because it can no longer be read afterwards;
                // it stays null when auditing is off.
                if (AppSettings.AuditingDataEnabled)
                    entity = repo.GetById(id);
                #endregion

                repo.Delete(id);

                if (repo.OperationResult > 0)
                {
                    var success = true;
                    var message = ValidationMessageRes.DeleteSuccess;

                    #region log
                    if (success && AppSettings.AuditingDataEnabled)
                        LogDataDelete(entity);
                    #endregion


                    return Json(new { success = success, message = message });
                }

                return Json(new { success = false, message = ValidationMessageRes.DeleteFailed });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Delete Employee Skill Error");
            }
            return Json(new { success = false, message = ValidationMessageRes.GeneralError });
        }

        #region logger

        /// <summary>
        /// Records one Create entry per entity in newEntityList, with no old entity. The request,
        /// user code and both connection strings are copied to locals first, so the background
        /// thread uses values captured on the request thread rather than reading controller
        /// properties later. IsBackground keeps the thread from holding the process open, and the
        /// action returns without waiting for it.
        /// </summary>
        private void LogAddDataSave(List<EmployeeSkillModel> newEntityList)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var logModelList = new List<LoggingModel>();

            var thread = new System.Threading.Thread(delegate (object t)
            {
                foreach (var entity in newEntityList)
                {
                    var logModel = new LoggingModel
                    {
                        OldEntity = null,
                        NewEntity = entity,
                        Remarks = "Inserting Employee Skill ",
                        RemarksAr = " اضافة مهارة موظف ",
                        AuditType = AuditTypes.Create
                    };
                    logModelList.Add(logModel);
                }

                LogAsync(request, userCode, SystemMenus.Skills, logModelList,
               connectionString, loggingConnectionString);


            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Re-reads the saved row by EmployeeSkillCode on the request thread, then logs old and new
        /// state on a background thread. A null oldEntity makes the entry a Create with insert
        /// remarks; otherwise it is a Modify with update remarks.
        /// </summary>
        private void LogDataSave(int EmployeeSkillCode, EmployeeSkillModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var repo = new EmployeeSkillRepository(connectionString, CurrentLanguage);
            var newEntity = repo.GetById(EmployeeSkillCode);
            var thread = new System.Threading.Thread(delegate (object t)
            {
                var logModel = new LoggingModel
                {

                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks =
                    oldEntity == null
                        ?
                        "Inserting Employee Skill "
                        :
                        "Updating Employee Skill",
                    RemarksAr = oldEntity == null ?
                    " اضافة مهارة موظف "
                    : "تعديل مهارة موظف",
                    AuditType = oldEntity == null ? AuditTypes.Create : AuditTypes.Modify
                };


                LogAsync(request, userCode, SystemMenus.Skills, new List<LoggingModel> { logModel },
               connectionString, loggingConnectionString);


            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// Logs a single Delete entry holding only the old entity, on a background thread, using
        /// values captured the same way as in LogAddDataSave.
        /// </summary>
        private void LogDataDelete(EmployeeSkillModel oldEntity)
        {

            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;


            var thread = new System.Threading.Thread(delegate (object t)
            {
                var remarksModuleEn = "Removing Employee Skill";
                var moduleAr = "حذف مهارة موظف";

                var logModelList = new List<LoggingModel>();
                logModelList.Add(new LoggingModel
                {
                    OldEntity = oldEntity,
                    Remarks = remarksModuleEn,
                    RemarksAr = moduleAr,
                    AuditType = AuditTypes.Delete
                });


                LogAsync(request, userCode, SystemMenus.Skills, logModelList,
               connectionString, loggingConnectionString);


            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion logger
    }


}
