/*
 * Serves the signed-in job applicant's own skill records to a Kendo grid and edit form, handles
 * inserts, updates and deletes, and supplies the skill level lookup list. Index, both Save actions
 * and Delete check the RecruitCv module license. Every read or change of skill rows is limited to
 * the recruit employee code found for the signed-in foreigner user, which is looked up again on
 * each use. A save or delete succeeds when the service's OperationResult is above zero. With data
 * auditing enabled, the prior record is read before the change and a log entry is written on a
 * background thread.
 */
using BLL.Base;
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using ERPWeb.WebModels;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web.Mvc;

namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class RecruitEmployeeSkillController : BaseForeignerController
    {
        #region CTOR

        /// <summary>
        /// Skill data access. Its OperationResult after Save or Remove decides whether the action
        /// reports success.
        /// </summary>
        private readonly IRecruitEmployeeSkillService _service = null;
        /// <summary>
        /// Used only for the skill level list.
        /// </summary>
        private readonly IRecruitmentLookupService _lookupService = null;
        /// <summary>
        /// Used only to map the signed-in foreigner user to a recruit employee code.
        /// </summary>
        private readonly IRecruitEmployeeService _recruitEmployeeService = null;

        public RecruitEmployeeSkillController(IRecruitEmployeeSkillService service, IRecruitmentLookupService lookupService, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _lookupService = lookupService;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose skills this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        #endregion

        #region Index

        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // The requested code must equal the caller's own code. A value of 0 is refused, which
            // also covers a user with no recruit employee record, whose lookup yields 0.
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode)
            {
                return View("Security/UnAuthorizedForeigner");
            }

            ViewBag.EmployeeCode = employeeCode;
            var modelRecruitEmployeeSkill = new List<RecruitEmployeeSkillModel>();

            // Passed to the view through ViewBag. An ajax request gets only the partial markup.
            modelRecruitEmployeeSkill = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeSkillModel>().ToList();
            ViewBag.modelRecruitEmployeeSkill = modelRecruitEmployeeSkill;
            if (Request.IsAjaxRequest())
                return PartialView();
            return View();
        }

        /// <summary>
        /// The employeeCode argument is ignored: the grid always gets the caller's own skills.
        /// Kendo then pages, sorts and filters that list.
        /// </summary>
        public ActionResult RecruitEmployeeSkill_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var results = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);
            return Json(results.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region SaveUpdate
        /// <summary>
        /// For an existing id, the record must belong to the caller; a missing record fails too,
        /// since a null code never equals an int. A new form is pre-filled with the caller's code.
        /// </summary>
        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeSkillModel model;
            if (id != null)
            {
                model = _service.GetById(id.Value, CurrentLanguage);
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                {
                    return View("Security/UnAuthorizedForeigner");
                }
            }
            else
            {
                model = new RecruitEmployeeSkillModel();
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            return View(model);
        }

        [HttpPost]
        public ActionResult Save(RecruitEmployeeSkillModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }
            // Validation errors are returned as JSON for the ajax form.
            if (!ModelState.IsValid)
            {
                return Json(new { success = false, d = GetModelError() });
            }

            // A skill code on the posted model means update, and the stored row must belong to the
            // caller before anything is written.
            bool isUpdate = model.RecruitEmployeeSkillCode.HasValue;
            if (isUpdate && _service.GetById(model.RecruitEmployeeSkillCode.GetValueOrDefault(), CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
            {
                return Json(new { success = false, d = ValidationMessageRes.SaveFailed });
            }
            // Replaces any posted code, so a skill can only be saved under the caller's own code.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            RecruitEmployeeSkillModel oldEntity = null;

            // The old copy is read before saving so the audit entry holds both the before and
            // after values.
            if (isUpdate && AppSettings.AuditingDataEnabled)
            {
                oldEntity = _service.GetById(model.RecruitEmployeeSkillCode.GetValueOrDefault(), CurrentLanguage);
            }

            try
            {
                // There is no transaction scope here: the service save is the only write, and
                // OperationResult above zero means success.
                _service.Save(model);

                bool success;
                string message;

                if (_service.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.SaveSuccess;

                    if (AppSettings.AuditingDataEnabled)
                    {
                        // Re-read after the save so the log records the values as stored.
                        var newEntity = _service.GetById(model.RecruitEmployeeSkillCode.GetValueOrDefault(), CurrentLanguage);
                        LogDataSave(newEntity, oldEntity);
                    }

                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                return Json(new { success, d = message });
            }
            catch (Exception exp)
            {
                // Any exception is logged, and the action then returns the general error response
                // below.
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Debug, "Save Employee Skill Error", true);
            }

            return Json(new { success = false, d = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Queues one audit entry. A null oldEntity means the entry is logged as an insert,
        /// otherwise as an update.
        /// </summary>
        void LogDataSave(RecruitEmployeeSkillModel newEntity, RecruitEmployeeSkillModel oldEntity)
        {
            // These values are captured on the request thread, so the background thread uses
            // copies taken while the request is live.
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            // As a background thread, it does not hold the process open, and the response is sent
            // without waiting for the log write.
            var thread = new Thread(t =>
            {
                var model = new LoggingModel();
                model.OldEntity = oldEntity;
                model.NewEntity = newEntity;
                model.Remarks = oldEntity == null ? "Inserting Recruit Employee Skill" : "Updating Recruit Employee Skill";
                model.RemarksAr = oldEntity == null ? "إضافة  مهارات  للمتقدم الى الوظيفة " : "تعديل مهارات للمتقدم الى الوظيفة";
                model.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update;

                LogAsync(request, userCode, new List<LoggingModel> { model }, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        #endregion

        #region Delete
        /// <summary>
        /// Deletes a skill row only when it belongs to the caller; a row that cannot be found fails
        /// the same check and returns DeleteFailed.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.RecruitCv])
            {
                return View("Security/UnAuthorizedForeigner");
            }
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
            {
                return Json(new { success = false, d = ValidationMessageRes.DeleteFailed });
            }

            RecruitEmployeeSkillModel oldEntity = null;

            if (AppSettings.AuditingDataEnabled)
            {
                // Read before the removal, because the row is gone afterwards and the log needs
                // its values.
                oldEntity = _service.GetById(id, CurrentLanguage);
            }

            try
            {
                _service.Remove(id);

                bool success;
                string message;
                if (_service.OperationResult > 0)
                {
                    success = true;
                    message = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    success = false;
                    message = ValidationMessageRes.DeleteFailed;
                }

                // Logging happens only after a successful removal.
                if (success && AppSettings.AuditingDataEnabled)
                {
                    LogDataDelete(oldEntity);
                }

                return Json(new { success, d = message });
            }
            catch (Exception exp)
            {
                LogInterface.WriteLog(exp.ToString(), LogInterface.LogCategory.Debug, "Delete Employee Skill Error", true);
            }

            return Json(new { success = false, d = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Logs a delete entry holding only the old record, built and written on a background
        /// thread from values captured beforehand.
        /// </summary>
        void LogDataDelete(RecruitEmployeeSkillModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;

            var thread = new Thread(t =>
            {
                var remarks = "Removing Recruit Employee Reference";
                var remarksAr = "حذف بيانات المرجع للمتقدم الى الوظيفة ";
                var log = new List<LoggingModel>
                                {
                                    new LoggingModel
                                        {
                                            OldEntity = oldEntity,
                                            Remarks = remarks,
                                            RemarksAr = remarksAr,

                                            AuditType =  AuditTypes.Delete
                                        }
                                };

                LogAsync(request, userCode, log, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }
        #endregion

        #region LookUps

        /// <summary>
        /// Skill level lookup list. Responses are cached for 60 seconds, so a change to the levels
        /// can take up to a minute to appear.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult GetSkillLevels()
        {
            var result = _lookupService.GetSkillLevels();
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
