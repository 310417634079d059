/*
 * Holds two controllers for evaluation results. MyEvaluationController serves the signed-in
 * employee. Given an evaluation type and period, it finds that employee's evaluation and lists its
 * categories, and it shows the comments returned for one category and that employee.
 * EvaluationCommentController lists evaluation item comments for a type and period, optionally
 * narrowed by employee and department. It saves each comment's show-for-employee flag and, when
 * data auditing is enabled, logs the change on a background thread.
 */
using AutoMapper;
using BLL.Base;
using BLL.Appraisal;
using BLL.Common;
using BLL.Personal;
using Kendo.Mvc.UI;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using Models.Common;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Web.Mvc;
using System.Web.UI.WebControls;
using Kendo.Mvc.Extensions;
using Models.Common.Resources;
using DALTATOWeb.Helper;
using Models.Appraisal;
using Models.AdminComm;
using Models.Appraisal.Resources;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class MyEvaluationController : BaseController
    {
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        private readonly IEmployeeEvaluationItemAppService _employeeEvaluationItemAppService;

        public MyEvaluationController(IEmployeeEvaluationAppService employeeEvaluationAppService, IEmployeeEvaluationItemAppService employeeEvaluationItemAppService)
        {
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeeEvaluationItemAppService = employeeEvaluationItemAppService;
        }

             

        [Audit()]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.MyEmployeeEvaluation))
                return View(CommonHelper.UnAuthorized);
             return View();
        }

        public ActionResult EvaluationCategory_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode, int? evaluationPeriodCode)
        {
            // Both codes are required; if either is missing the grid gets an empty list and no
            // service call is made.
            if (!(evaluationPeriodCode.HasValue && evaluationTypeCode.HasValue))
                return Json(new List<EmployeeEvaluationCategoryModel>());

            // The employee code always comes from the signed-in user, never from the request; a
            // user with no employee code is looked up as employee 0.
            var employeeEvaluationCode = _employeeEvaluationAppService.GetEmployeeEvaluationCode(evaluationTypeCode.GetValueOrDefault(),
                                                                                                       evaluationPeriodCode.GetValueOrDefault(),
                                                                                                       CurrentUser.EmployeeCode.GetValueOrDefault());
            var evaluationCategories = _employeeEvaluationAppService.GetemployeeEvaluationCategory(employeeEvaluationCode, CurrentLanguage, CurrentUser.EmployeeCode.GetValueOrDefault());

            return Json(evaluationCategories.ToDataSourceResult(request));
        }
        /// <summary>
        /// The service takes a list of category codes, so the single code is wrapped in a one-item
        /// list and results are tied to the signed-in employee. AJAX requests get a partial view,
        /// and other requests get the full view.
        /// </summary>
        public ActionResult CommentDetails(int employeeEvaluationCategoryCode)
        {
            var categories = new List<int> { employeeEvaluationCategoryCode };
            var commentLst = _employeeEvaluationItemAppService.GetEmployeeShowCommentLst(categories, CurrentUser.EmployeeCode.GetValueOrDefault());
            if (Request.IsAjaxRequest())
                return PartialView(commentLst);

            return View(commentLst);
        }
    }


    /// <summary>
    /// Uses the same two services as MyEvaluationController but works across employees; each action
    /// checks one of two privileges, EvaluationComment or EditEvaluationComment.
    /// </summary>
    public class EvaluationCommentController : BaseController
    {
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        private readonly IEmployeeEvaluationItemAppService _employeeEvaluationItemAppService;

        public EvaluationCommentController(IEmployeeEvaluationAppService employeeEvaluationAppService, IEmployeeEvaluationItemAppService employeeEvaluationItemAppService)
        {
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeeEvaluationItemAppService = employeeEvaluationItemAppService;
        }


        [Audit()]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.EvaluationComment))
                return View(CommonHelper.UnAuthorized);

            return View();
        }

        public ActionResult EvaluationItemComment_Read([DataSourceRequest] DataSourceRequest request, int? evaluationTypeCode, int? evaluationPeriodCode, int? employeeId, string departmentCode)
        {
            // The grid read repeats the privilege check on its own. A failure returns an empty
            // list instead of the unauthorized view.
            if (!CheckAuthorization((int)AppraisalPrivileges.EvaluationComment))
                return Json(new List<EvaluationItemCommentModel>());
            if (!(evaluationPeriodCode.HasValue && evaluationTypeCode.HasValue))
                return Json(new List<EvaluationItemCommentModel>());

            // Type and period are mandatory filters. A null employeeId is stored as is in
            // EmployeeIdNull, and departmentCode is passed only to the second call.
            var srch = new PositionsAppraisalElementSrch();
            srch.EvaluationTypeCode = evaluationTypeCode.GetValueOrDefault();
            srch.EvaluationPeriodCode = evaluationPeriodCode.GetValueOrDefault();
            srch.EmployeeIdNull = employeeId;

            // The comments are found in two steps: first the matching evaluation category codes,
            // then the comments within those categories.
            var employeeEvaluationCategoryCodes = _employeeEvaluationAppService.GetAllemployeeEvaluationCategories(srch);

            var evaluationCategories = _employeeEvaluationItemAppService.GetEmployeeEvaluationCommentLst(employeeEvaluationCategoryCodes, employeeId, departmentCode, CurrentLanguage);

            return Json(evaluationCategories.ToDataSourceResult(request));
        }

        [HttpPost()]
        [JsonFilter(Param = "evaluationItemCommentLst", JsonDataType = typeof(List<EvaluationItemCommentModel>))]
        public ActionResult Save(List<EvaluationItemCommentModel> evaluationItemCommentLst)
        {
            if (!CheckAuthorization((int)AppraisalPrivileges.EditEvaluationComment))
                return View(CommonHelper.UnAuthorized);

            try
            {
                bool result = false;
                string msg = string.Empty;
                int rowAffected = 0;
                // Each posted item is handled separately. The stored comment is loaded by its code
                // and only IsShowForEmployee is copied from the post, so other posted fields are
                // not saved. A null list throws and ends in the general error; an empty list skips
                // the loop and returns result false with an empty message.
                foreach (var item in evaluationItemCommentLst)
                {

                    EvaluationItemCommentModel oldEntity = null;
                    var model = _employeeEvaluationItemAppService.GetEvaluationCommentByCode(item.EvaluationItemCommentCode.GetValueOrDefault());

                    if (AppSettings.AuditingDataEnabled)
                    {
                        oldEntity = model;
                    }

                    model.IsShowForEmployee = item.IsShowForEmployee;

                    // rowAffected is a running total across items, so the check below asks whether
                    // any update so far touched a row, and the reply carries the result and
                    // message set on the last pass. Example: updates returning 1 then 0 give a
                    // total of 1 and report success.
                    rowAffected += _employeeEvaluationItemAppService.UpdateComment(model);

                    if (rowAffected > 0)
                    {
                        result = true;
                        msg = ValidationMessageRes.SaveSuccess;

                        if (AppSettings.AuditingDataEnabled)
                        {
                            // The comment is read again after the update so the audit entry holds
                            // the stored state.
                            var newEntity = _employeeEvaluationItemAppService.GetEvaluationCommentByCode(item.EvaluationItemCommentCode.GetValueOrDefault());
                            LogDataSave(oldEntity, newEntity);
                        }

                    }
                    else
                    {
                        result = false;
                        msg = ValidationMessageRes.SaveFailed;
                    }
                }
                return Json(new { result = result, msg = msg });
            }
            catch (Exception ex)
            {
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Error, "Save Evaluation Item Comment Error");
            }

            return Json(new { result = false, msg = ValidationMessageRes.GeneralError });
        }




        /// <summary>
        /// Runs the audit write on a background thread, with request, user and connection strings
        /// captured first. The change is recorded as two entries with the same remarks: the new
        /// state as an Add and the old state as a Remove.
        /// </summary>
        private void LogDataSave(EvaluationItemCommentModel oldEntitie, EvaluationItemCommentModel newEntitie)
        {
            var request = HttpContext.Request;
            var userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(t =>
            {
                var logModel = new List<LoggingModel>();

                var Remarks = "Saving Evaluation Item Comment Model";
                var RemarksAr = "حفظ عرض ملاحظات الموظف";


                logModel.Add(new LoggingModel() { NewEntity = newEntitie, Remarks = Remarks, RemarksAr = RemarksAr, AuditType = AuditTypes.Add });
                logModel.Add(new LoggingModel() { OldEntity = oldEntitie, Remarks = Remarks, RemarksAr = RemarksAr, AuditType = AuditTypes.Remove });


                LogAsync(request, userCode, SystemMenus.AppraisalEvaluationComment, logModel, connectionString, loggingConnectionString);
            }))
            { IsBackground = true }.Start();


        }


    }
}
