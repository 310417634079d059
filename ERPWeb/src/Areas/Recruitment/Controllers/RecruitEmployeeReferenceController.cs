/*
 * Lets a signed-in foreign applicant list, add, edit and delete the references recorded on their
 * own application. Each action resolves the applicant's code through CurrentRecruitEmployeeCode,
 * then either compares a stored row's owner with it or stamps it onto the posted model, so only
 * the applicant's rows are read or changed. A save also requires the phone number to match a
 * shared pattern before any database lookup. Outcomes are read from the service's OperationResult
 * after Save or Remove. With auditing on, before and after copies of the row go to LogAsync on a
 * background thread.
 */
using BLL.Recruitment.Services;
using ERPWeb.Controllers;
using ERPWeb.WebModels.ModelMapping.Recruitement;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using Models.Base.Resources;
using Models.Recruitment;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class RecruitEmployeeReferenceController : BaseForeignerController
    {
        #region Fields
        private readonly BLL.Recruitment.Services.IRecruitEmployeeReferenceService _service;
        /// <summary>
        /// Used only to turn the signed-in foreigner user into an applicant code.
        /// </summary>
        private readonly IRecruitEmployeeService _recruitEmployeeService;
        #endregion

        #region C'tor

        public RecruitEmployeeReferenceController(BLL.Recruitment.Services.IRecruitEmployeeReferenceService service, IRecruitEmployeeService recruitEmployeeService)
        {
            _service = service;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose references this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        #endregion

        #region Actions

        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // Turns away an unlicensed module, a zero code or another applicant's code. Because
            // the property yields 0 when the user has no applicant record, the zero test stops
            // that case from matching.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            ViewBag.EmployeeCode = employeeCode;

            // The applicant's references in the current language are handed to the view through
            // ViewBag.
            var modelRecruitEmployeeReference = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeReferenceModel>().ToList();
            ViewBag.modelRecruitEmployeeReference = modelRecruitEmployeeReference;

            // AJAX callers receive the view without the layout; other requests get the full page.
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        /// <summary>
        /// Kendo grid source. Rows are always loaded for CurrentRecruitEmployeeCode, not for the
        /// employeeCode sent by the client, and ToDataSourceResult then pages, sorts and filters
        /// them; AllowGet lets MVC answer a GET with JSON.
        /// </summary>
        public ActionResult RecruitEmployeeReference_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var transactions = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);

            return Json(transactions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// With an id, loads the stored reference and shows the unauthorized view unless it belongs
        /// to the applicant, and a missing row (null) fails the same way. Without an id, a new
        /// model already carries the applicant's code.
        /// </summary>
        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment]) return View("Security/UnAuthorizedForeigner");
            RecruitEmployeeReferenceModel model;
            if (id != null)
            {
                model = _service.GetById(id.Value, CurrentLanguage);
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            }
            else
            {
                model = new RecruitEmployeeReferenceModel();
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }

          
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);

        }

        [HttpPost]
        public ActionResult Save(RecruitEmployeeReferenceModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment]) return View("Security/UnAuthorizedForeigner");
            if (!ModelState.IsValid) return Json(new { Result = false, Message = GetModelError() });
            // The phone number must match the CommonPatternRes.AllPhoneNumber pattern, and a
            // mismatch returns PhoneNumberNotValid before the database is read.
            if (!Regex.IsMatch(model.PhoneNumber, CommonPatternRes.AllPhoneNumber)) return Json(new { Result = false, Message = Models.Recruitment.Resources.RecruitEmployeeRes.PhoneNumberNotValid });
            // isCreate is true when the posted model already has a reference code, and that stored
            // row must belong to the applicant. Example: current applicant 9 posting code 22 owned
            // by applicant 4 gets SaveFailed and nothing is saved.
            var isCreate = model.RecruitEmployeeReferenceCode != null;
            if (isCreate && _service.GetById(model.RecruitEmployeeReferenceCode.GetValueOrDefault(), CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.SaveFailed });
            // Stamping the current applicant's code means the client cannot choose the owner of
            // the saved row.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            RecruitEmployeeReferenceModel oldEntity = null;
            // The prior row is loaded only for auditing; when it is null, LogDataSave records an
            // insert.
            if (isCreate && AppSettings.AuditingDataEnabled)
                oldEntity = _service.GetById(model.RecruitEmployeeReferenceCode.GetValueOrDefault(), CurrentLanguage);
            try
            {
                _service.Save(model);
                bool save;
                string status;
                // OperationResult is set by Save and read right after it; a value above 0 means
                // the row was stored.
                if (_service.OperationResult > 0)
                {
                    save = true;
                    status = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The row is re-read after saving so the audit entry holds what was
                        // actually stored.
                        var experiance = _service.GetById(model.RecruitEmployeeReferenceCode.GetValueOrDefault(), CurrentLanguage);
                        LogDataSave(experiance, oldEntity);
                    }
                }
                else
                {
                    save = false;
                    status = ValidationMessageRes.SaveFailed;
                }
                // The reply also returns the applicant's code, taken from the model after it was
                // stamped above.
                return Json(new { Result = save, Message = status,EmployeeCode=model.RecruitEmployeeCode });
            }
            catch (Exception ex)
            {
                // Exceptions from saving or auditing are logged under the database category, and
                // the client gets GeneralError below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DATABASE, "Save Employee Reference Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Values that come from the request are read on the request thread and captured before the
        /// background thread starts, so logging does not touch the request context later. As a
        /// background thread it does not hold the process open. The oldEntity null test picks
        /// Insert or Update for both remarks and AuditType.
        /// </summary>
        private void LogDataSave(RecruitEmployeeReferenceModel newEntity, RecruitEmployeeReferenceModel oldEntity)
        {
            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;
            var thread = new Thread(t =>
            {
                var loggingModel = new Models.Base.LoggingModel
                {
                    OldEntity = oldEntity,
                    NewEntity = newEntity,
                    Remarks = oldEntity == null ? "Inserting Recruit Employee Reference" : "Updating Recruit Employee Reference",
                    RemarksAr = oldEntity == null ? "إضافة  بيانات المرجع للمتقدم الى الوظيفة " : "تعديل بيانات المرجع للمتقدم الى الوظيفة",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(httpRequest, userCode, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }


        /// <summary>
        /// A reference that is missing or owned by another applicant gives null or a different
        /// code, and returns DeleteFailed without Remove being called.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.DeleteFailed });
            RecruitEmployeeReferenceModel oldEntity = null;
            // The before-image for the delete log is loaded only when auditing is enabled.
            if (AppSettings.AuditingDataEnabled)
                oldEntity = _service.GetById(id, CurrentLanguage);

            try
            {
                _service.Remove(id);
                bool delete;
                string status;
                if (_service.OperationResult > 0)
                {
                    delete = true;
                    status = ValidationMessageRes.DeleteSuccess;
                }
                else
                {
                    delete = false;
                    status = ValidationMessageRes.DeleteFailed;
                }

                // The delete is logged only when the service reports success.
                if (delete && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(new { Result = delete, Message = status });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DATABASE, "Delete Employee Contact Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Same capture-then-thread pattern as LogDataSave, writing a single Delete entry that
        /// carries only the old entity.
        /// </summary>
        private void LogDataDelete(RecruitEmployeeReferenceModel oldEntity)
        {

            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;
            var thread = new Thread(t =>
            {
                var engRemarks = "Removing Recruit Employee Reference";
                var arabRemarks = "حذف بيانات المرجع للمتقدم الى الوظيفة ";
                var loggingModel = new List<Models.Base.LoggingModel>();
                loggingModel.Add(new Models.Base.LoggingModel() { OldEntity = oldEntity, Remarks = engRemarks, RemarksAr = arabRemarks, AuditType = AuditTypes.Delete });

                LogAsync(httpRequest, userCode, loggingModel, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }



        #endregion
    }
}
