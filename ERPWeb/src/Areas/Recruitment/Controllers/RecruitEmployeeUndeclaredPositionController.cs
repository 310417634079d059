/*
 * Lets a signed-in applicant record interest in positions that are not published online, and
 * withdraw it. Each action looks up the applicant from CurrentUser.ForeignerUserCode and uses that
 * recruit employee code, replacing any code sent by the client. Saving first compares the
 * applicant's total applications with a configured maximum. Deleting removes an entry only if the
 * applicant has not already applied for that job. The Index view gets the non-online jobs for this
 * applicant, while GetNotOnlineJobs returns the general non-online list and is cached in the
 * browser.
 */
namespace ERPWeb.Areas.Recruitment.Controllers
{
    using System.Collections.Generic;
    using System.Web.Mvc;
    using AutoMapper;
    using BLL.Recruitment.Services;
    using DAL.Base;
    using Helper;
    using Kendo.Mvc.Extensions;
    using Kendo.Mvc.UI;
    using Models.Base;
    using Models.Recruitment;
    using Models.Recruitment.ViewModel;
    using Models.Recruitment.ViewResult;
    using ERPWeb.Controllers;
    using BLL.Base;
    using ERPWeb.Helper;
    using System;
    using Models.Base.Resources;
    using Models.Logging;
    using System.Threading;
    using Models.Recruitment.Resources;
    using BLL.Common;
    using static BLL.Base.LogInterface;
    using System.Transactions;
    using DALTATOTransaction = global::DALTATOTransaction.DALTATOTransaction;
    using System.Web.UI;

    [MyAuthorizeForeigner]
    public class RecruitEmployeeUndeclaredPositionController : BaseForeignerController
    {
        private readonly IRecruitEmployeeUndeclaredPositionService _service;
        private readonly IJobService _jobService;
        private readonly IRecruitEmployeeService _recruitEmployee;
        private readonly IRecruitJobService _recruitJobService;


        public RecruitEmployeeUndeclaredPositionController(IRecruitEmployeeUndeclaredPositionService service, IJobService jobService, IRecruitEmployeeService recruitEmployee, IRecruitJobService recruitJobService)
        {
            _service = service;
            _jobService = jobService;
            _recruitEmployee = recruitEmployee;
            _recruitJobService = recruitJobService;

        }

        [ForeignerAudit]
        public ActionResult Index()
        {

            // Only the Recruitment licence is checked here; the view is always built for the
            // signed-in applicant, so there is no code to compare.
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeModel emoloyee = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode);
            // The applicant's code goes to the view through ViewBag, and the model is the list of
            // non-online jobs for this applicant.
            ViewBag.RecruitEmployeeCode = emoloyee.RecruitEmployeeCode;

            // The cast requires the service to return an actual List<JobModel>; any other
            // IEnumerable type would throw InvalidCastException here.
            List<JobModel> jobs = (List<JobModel>)_jobService.GetNotOnlineJobsByRecruitEmployee(CurrentLanguage, emoloyee.RecruitEmployeeCode);


            return View(jobs);
        }

        public ActionResult RecruitEmployeeUndeclaredPosition_Read([DataSourceRequest] DataSourceRequest request, int employeeCode)
        {
            // The incoming employeeCode is replaced, so the grid always lists the signed-in
            // applicant's undeclared positions.
            employeeCode = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode).RecruitEmployeeCode;
            var model = _service.GetAll(CurrentLanguage, employeeCode);
            return Json(model.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        public ActionResult Save(int recruitEmployeeCode, int? id)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeUndeclaredPositionModel modelRecruitEmployeeUndeclaredPosition;
            // The route value is replaced by the applicant's own code before it is used for the
            // ownership test or a new model.
            recruitEmployeeCode = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode).RecruitEmployeeCode;
            if (id.HasValue)
            {
                modelRecruitEmployeeUndeclaredPosition = _service.GetById(id.Value, CurrentLanguage);
                // An unknown id gives null, and null never equals the code, so it shows the
                // unauthorized view just as another applicant's record does.
                if (modelRecruitEmployeeUndeclaredPosition?.RecruitEmployeeCode != recruitEmployeeCode)
                {
                    return View("Security/UnAuthorizedForeigner");
                }
            }

            else
            {
                modelRecruitEmployeeUndeclaredPosition = new RecruitEmployeeUndeclaredPositionModel();
                modelRecruitEmployeeUndeclaredPosition.RecruitEmployeeCode = recruitEmployeeCode;
            }

            if (Request.IsAjaxRequest())
            {
                return PartialView(modelRecruitEmployeeUndeclaredPosition);
            }

            return View(modelRecruitEmployeeUndeclaredPosition);
        }

        [HttpPost]
        public ActionResult Save(string positionCode, int recruitEmployeeCode)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeUndeclaredPositionModel model = new RecruitEmployeeUndeclaredPositionModel();
            model.PositionCode = positionCode;
            model.RecruitEmployeeCode = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode).RecruitEmployeeCode;

            try
            {
                // The limit is read from the config parameter on every call. If the value is not
                // an integer, int.Parse throws and the catch below returns the general error.
                var maxJobApplcationValue = int.Parse(new ConfigParameterRepository(ConnectionString, CurrentLanguage).GetById(nameof(ConfigParameters.ResMaximumNumberOfJobsAllowedToApplyFor)).ConfigValue);
                // The test is >=, so with a limit of 3 an applicant holding 2 applications may add
                // a third, and one holding 3 is refused with the formatted message.
                if (_recruitJobService.GetTotalApplicationsByForeigner(CurrentUser.ForeignerUserCode) >= maxJobApplcationValue)
                {
                    var msg = string.Format(RecruitJobRes.YouCannotApplyForMoreThanJobsMsg, maxJobApplcationValue);
                    return Json(new { OperationStatus = false, Message = msg });
                }

                _service.Save(model);

                bool isValidOpr = (_service.OperationResult > 0);
                string errMessage = isValidOpr ? ValidationMessageRes.SaveSuccess : ValidationMessageRes.SaveFailed;
                // RecruitEmployeeCode is returned so the client can use it for its next request
                // without reading it from the page.
                return Json(new { OperationStatus = isValidOpr, Message = errMessage, RecruitEmployeeCode = model.RecruitEmployeeCode });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Save Employee UndeclaredPosition Error", true);
            }
            return Json(new { OperationStatus = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Builds an insert or update audit entry on a background thread, capturing the request,
        /// user code and branch connection strings first on the request thread. A null oldEntity
        /// marks an insert.
        /// </summary>
        private void LogDataSave(RecruitEmployeeUndeclaredPositionModel newEntity, RecruitEmployeeUndeclaredPositionModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            var logThread = new Thread(t =>
            {
                var logModel = new LoggingModel();
                logModel.OldEntity = oldEntity;
                logModel.NewEntity = newEntity;
                logModel.Remarks = oldEntity == null ? "Inserting Recruit Employee Undeclared Position" : "Updating Recruit Employee Undeclared Position";
                logModel.RemarksAr = oldEntity == null ? "إضافة  بيانات الوظائف الغير معلن عنها للمتقدم الى الوظيفة " : "تعديل بيانات الوظائف الغير معلن عنها للمتقدم الى الوظيفة";
                logModel.AuditType = oldEntity == null ? AuditTypes.Insert : AuditTypes.Updating;
                LogAsync(request, userCode, new List<LoggingModel> { logModel },
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };

            logThread.Start();
        }



        [HttpPost]
        public ActionResult Delete(string positionCode, int recruitEmployeeCode)
        {
            if (!AppSettings.ModulesLicenses[SystemModules.Recruitment])
            {
                return View("Security/UnAuthorizedForeigner");
            }

            RecruitEmployeeUndeclaredPositionModel oldEntity = null;
            recruitEmployeeCode = _recruitEmployee.GetRecruitEmployeeByForeignerUser(CurrentUser.ForeignerUserCode).RecruitEmployeeCode;
            var model = _service.GetAllRecruitEmployeeUndeclare(positionCode, recruitEmployeeCode);
            // The audit copy is fetched by the entry's own code before removal, since it cannot be
            // read afterwards.
            if (AppSettings.AuditingDataEnabled)
            {
                oldEntity = _service.GetById(model.RecruitEmployeeUndeclaredPositionCode.Value, CurrentLanguage);
            }

            try
            {
                // Once the applicant has applied for the job, the entry is kept and DeleteFailed
                // is returned without calling the service.
                if (!model.IsAppliedForJob)
                {
                    _service.Remove(model.RecruitEmployeeUndeclaredPositionCode.Value);

                    bool isValidOpr = (_service.OperationResult > 0);
                    string errMessage = isValidOpr ? ValidationMessageRes.DeleteSuccess : ValidationMessageRes.DeleteFailed;

                    if (isValidOpr && AppSettings.AuditingDataEnabled)
                    {
                        LogDataDelete(oldEntity);
                    }

                    return Json(new { OperationStatus = isValidOpr, Message = errMessage });
                }

                return Json(new { OperationStatus = false, Message = ValidationMessageRes.DeleteFailed });

            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exceptions, "Delete Employee Undeclared Position Error", true);
            }
            return Json(new { OperationStatus = false, Message = ValidationMessageRes.GeneralError });
        }

        /// <summary>
        /// Captures request-bound values on the request thread, then writes one Delete entry with
        /// only the old entity on a background thread.
        /// </summary>
        private void LogDataDelete(RecruitEmployeeUndeclaredPositionModel oldEntity)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.ForeignerUserCode;
            var connectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchAppConnection;
            var loggingConnectionString = CommonHelper.CurrentForeignerSelectedBranch.BranchLogConnection;


            var logThread = new Thread(t =>
            {
                var message = "Removing Recruit Employee Undeclared Position";
                var messageAr = "حذف بيانات الوظائف الغير معلن عنها للمتقدم الى الوظيفة ";
                var logModel = new List<LoggingModel>();

                logModel.Add(new LoggingModel()
                {
                    OldEntity = oldEntity,
                    Remarks = message,
                    RemarksAr = messageAr,
                    AuditType = AuditTypes.Delete
                });

                LogAsync(request, userCode, logModel,
                    connectionString, loggingConnectionString);
            })
            { IsBackground = true };

            logThread.Start();
        }


        /// <summary>
        /// The browser may reuse this response for up to 60 seconds, so a job that stops or starts
        /// being online can take that long to change in the list. Unlike Index, the list is not
        /// filtered by applicant.
        /// </summary>
        [OutputCache(Duration = 60, Location = System.Web.UI.OutputCacheLocation.Client)]
        public JsonResult GetNotOnlineJobs()
        {
            var result = _jobService.GetNotOnlineJobs(CurrentLanguage);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

    }




}
