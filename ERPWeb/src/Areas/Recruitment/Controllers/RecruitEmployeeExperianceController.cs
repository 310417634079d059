/*
 * Lets a signed-in foreign applicant list, add, edit and delete the work-experience entries on
 * their own application, and serves the job, company-domain and company-size lists. Each action
 * that touches a record first resolves the applicant's code through CurrentRecruitEmployeeCode. It
 * then either checks a stored row's owner against that code or stamps the code onto the posted
 * model, so only the applicant's own rows are reached. Writes go through the service's Save or
 * Remove, and success is read afterwards from its OperationResult. With data auditing on, the old
 * row is loaded before the write and the new row after it, and both go to LogAsync on a background
 * thread.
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
using System.Threading;
using System.Web;
using System.Web.Mvc;
namespace ERPWeb.Areas.Recruitment.Controllers
{
    [MyAuthorizeForeigner]
    public class RecruitEmployeeExperianceController : BaseForeignerController
    {
        #region Fields
        /// <summary>
        /// The recruit employee service is used only to map the signed-in foreigner user to an
        /// applicant code; the other services supply the experience rows and the lookup lists.
        /// </summary>
        private readonly BLL.Recruitment.Services.IRecruitEmployeeExperianceService _service;
        private readonly IJobService _jobService;
        private readonly ICompanyDomainService _companyDomainService;
        private readonly ICompanySizeService _companySizeService;
        private readonly IRecruitEmployeeService _recruitEmployeeService;
        #endregion

        #region C'tor

        public RecruitEmployeeExperianceController(BLL.Recruitment.Services.IRecruitEmployeeExperianceService service, IJobService jobService,
            ICompanySizeService companySizeService,
        ICompanyDomainService companyDomainService, IRecruitEmployeeService recruitEmployeeService)
        {
            _companyDomainService = companyDomainService;
            _service = service;
            _jobService = jobService;
            _companySizeService = companySizeService;
            _recruitEmployeeService = recruitEmployeeService;
        }

        // The signed-in applicant's own recruit employee code: the only one whose experiences this screen shows and changes.
        private int CurrentRecruitEmployeeCode => _recruitEmployeeService.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode)?.RecruitEmployeeCode ?? 0;

        #endregion

        #region Actions

        [ForeignerAudit]
        public ActionResult Index(int employeeCode)
        {
            // Rejects the request when the Recruitment module is unlicensed, when no code is
            // given, or when the code is not the applicant's own. CurrentRecruitEmployeeCode falls
            // back to 0 for a user with no applicant record, so the employeeCode == 0 test keeps
            // such a user from matching. The property repeats its service lookup on every read.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment] || employeeCode == 0 || employeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            ViewBag.EmployeeCode = employeeCode;

            // Loads the applicant's experiences in the current language and puts them in ViewBag
            // for the view to render.
            var modelRecruitEmployeeExperiance = _service.GetAll(CurrentLanguage, employeeCode).Cast<RecruitEmployeeExperianceModel>().ToList();
            ViewBag.modelRecruitEmployeeExperiance = modelRecruitEmployeeExperiance;

            // An AJAX call gets the view without the layout so it can be placed into an existing
            // page; a normal request gets the full page.
            if (Request.IsAjaxRequest())
                return PartialView();
            else
                return View();
        }

        /// <summary>
        /// Serves a Kendo grid. The list is loaded for CurrentRecruitEmployeeCode rather than for
        /// the employeeCode sent by the client, and ToDataSourceResult applies the request's
        /// paging, sorting and filtering to it.
        /// </summary>
        public ActionResult RecruitEmployeeExperiance_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            var transactions = _service.GetAll(CurrentLanguage, CurrentRecruitEmployeeCode);

            // AllowGet is required because MVC will not return JSON to a GET request without it.
            return Json(transactions.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the edit form. With an id, the stored row must belong to the applicant; a missing
        /// row comes back null, which also fails the check and shows the unauthorized view. Without
        /// an id, a blank model pre-set with the applicant's code is returned for a new entry.
        /// </summary>
        public ActionResult Save(int employeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])  return View("Security/UnAuthorizedForeigner");
            RecruitEmployeeExperianceModel model;
            if (id != null)
            {
                model = _service.GetById(id.Value, CurrentLanguage);
                if (model?.RecruitEmployeeCode != CurrentRecruitEmployeeCode) return View("Security/UnAuthorizedForeigner");
            }
            else
            {
                model = new RecruitEmployeeExperianceModel();
                model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            }
            if (Request.IsAjaxRequest())
                return PartialView(model);
            else
                return View(model);

        }

        [HttpPost]
        public ActionResult Save(RecruitEmployeeExperianceModel model)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment]) return View("Security/UnAuthorizedForeigner");
            if (!ModelState.IsValid) return Json(new { Result = false, Message = GetModelError() });
            // isCreate is true when the posted model carries an existing experience code, and only
            // then is the stored row checked for ownership. Example: posting code 15 for a row
            // owned by applicant 7 while the current applicant is 9 returns SaveFailed before
            // anything is written.
            var isCreate = model.RecruitEmployeeExperianceCode != null;
            if (isCreate && _service.GetById(model.RecruitEmployeeExperianceCode.GetValueOrDefault(), CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.SaveFailed });
            // The owner is overwritten with the current applicant, so a posted RecruitEmployeeCode
            // cannot place a row under another applicant.
            model.RecruitEmployeeCode = CurrentRecruitEmployeeCode;
            RecruitEmployeeExperianceModel oldEntity = null;
            // The stored row is read before Save so the audit log can keep the prior values. With
            // no code it stays null, and LogDataSave records that as an insert.
            if (isCreate && AppSettings.AuditingDataEnabled)
                oldEntity = _service.GetById(model.RecruitEmployeeExperianceCode.GetValueOrDefault(), CurrentLanguage);
            try
            {
                _service.Save(model);
                bool save;
                string status;
                // The service reports its outcome through OperationResult rather than a return
                // value, so it is read right after Save; any value above 0 counts as success.
                if (_service.OperationResult > 0)
                {
                    save = true;
                    status = ValidationMessageRes.SaveSuccess;
                    if (AppSettings.AuditingDataEnabled)
                    {
                        // The row is read again after saving so the log holds the stored values
                        // rather than the posted ones.
                        var experiance = _service.GetById(model.RecruitEmployeeExperianceCode.GetValueOrDefault(), CurrentLanguage);
                        LogDataSave(experiance, oldEntity);
                    }
                }
                else
                {
                    save = false;
                    status = ValidationMessageRes.SaveFailed;
                }
                return Json(new { Result = save, Message = status });
            }
            catch (Exception ex)
            {
                // An exception from the save or the audit step is written to the database log
                // category, and the client then gets GeneralError from the return below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DATABASE, "Save Employee Experiance Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// The request, the user code and the selected branch's app and log connection strings are
        /// read on the request thread and captured by the closure, so the logging thread does not
        /// need the request context after the response has been sent. Because IsBackground is set,
        /// the thread does not keep the process alive, and a log still pending at shutdown is lost.
        /// A null oldEntity is logged as an insert; any other value is logged as an update.
        /// </summary>
        private void LogDataSave(RecruitEmployeeExperianceModel newEntity, RecruitEmployeeExperianceModel oldEntity)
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
                    Remarks = oldEntity == null ? "Inserting Recruit Employee Experiance" : "Updating Recruit Employee Experiance",
                    RemarksAr = oldEntity == null ? "إضافةالخبرات السابقة للمتقدم الى الوظيفة " : "تعديل  الخبرات السابقة  للمتقدم الى الوظيفة ",
                    AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Update
                };
                LogAsync(httpRequest, userCode, new List<LoggingModel> { loggingModel }, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }


        /// <summary>
        /// Ownership is checked first. A missing row yields null, which never equals the
        /// applicant's code, so DeleteFailed is returned without calling Remove.
        /// </summary>
        [HttpPost]
        public ActionResult Delete(int id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
                return View("Security/UnAuthorizedForeigner");
            if (_service.GetById(id, CurrentLanguage)?.RecruitEmployeeCode != CurrentRecruitEmployeeCode)
                return Json(new { Result = false, Message = ValidationMessageRes.DeleteFailed });
            RecruitEmployeeExperianceModel oldEntity = null;
            // With auditing on, the row is loaded a second time to serve as the before-image for
            // the delete log.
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

                // Only a delete the service reports as done is logged.
                if (delete && AppSettings.AuditingDataEnabled)
                    LogDataDelete(oldEntity);
                return Json(new { Result = delete, Message = status });
            }
            catch (Exception ex)
            {
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.DATABASE, "Delete Employee Experiance Error");
            }

            return Json(new { Result = false, Message = ValidationMessageRes.GeneralError });

        }

        /// <summary>
        /// Uses the same capture-then-thread pattern as LogDataSave, writing one Delete entry that
        /// carries only the old entity.
        /// </summary>
        private void LogDataDelete(RecruitEmployeeExperianceModel oldEntity)
        {

            var httpRequest = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = ERPWeb.Helper.CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;
            var thread = new Thread(t =>
            {
                var engRemarks = "Removing Recruit Employee Experiance";
                var arabRemarks = "حذف الخبرات السابقة للمتقدم الى الوظيفة ";
                var loggingModel = new List<Models.Base.LoggingModel>();
                loggingModel.Add(new Models.Base.LoggingModel() { OldEntity = oldEntity, Remarks = engRemarks, RemarksAr = arabRemarks, AuditType = AuditTypes.Delete });

                LogAsync(httpRequest, userCode, loggingModel, connectionString, loggingConnectionString);
            })
            { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// The browser may reuse this response for up to 60 seconds without calling the action
        /// again; GET JSON again needs AllowGet.
        /// </summary>
        [OutputCache(Duration=60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetPositions()
        {
            var jobs = _jobService.GetAll(CurrentLanguage);

            return Json(jobs, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same 60-second client caching as GetPositions.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCompanyDomain()
        {
            var compDomain = _companyDomainService.GetAll(CurrentLanguage);
            return Json(compDomain, JsonRequestBehavior.AllowGet);
        }
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetCompanySize()
        {
            // Company sizes come from GetAllDetial, while the other two lookups use GetAll.
            var compSize = _companySizeService.GetAllDetial(CurrentLanguage);
            return Json(compSize, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
