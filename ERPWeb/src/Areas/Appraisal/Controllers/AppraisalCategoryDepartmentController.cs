/*
 * Serves the appraisal screen where a department's evaluation categories are set for an evaluation
 * type and period. CategoryDepartment_Read merges the evaluation type's category template with the
 * department's saved categories into grid rows flagged as selected, added, changed or deleted.
 * CheckMatchingCategoires applies the same comparison to report whether the two still agree. Save
 * creates or updates the department evaluation and, only when the save returns a positive code,
 * runs UpdateEmployeeEvaluationDepartment and then RecalculateCategoryPercentage on the employee
 * evaluations for the same type, period, department, section and optional position. When auditing
 * is on, before and after snapshots are written from a background thread.
 */
using BLL.Appraisal;
using BLL.Base;
using BLL.Personal;
using ERPWeb.Controllers;
using ERPWeb.Helper;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;
using Models.Appraisal;
using Models.Base;
using Models.Base.Resources;
using Models.Personal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Mvc;

namespace ERPWeb.Areas.Appraisal.Controllers
{
    public class AppraisalCategoryDepartmentController : BaseController
    {
        /// <summary>
        /// Services used for the department evaluation, the type's category template, category
        /// names and per-employee evaluations.
        /// </summary>
        private readonly IDepartmentEvaluationAppService _departmentEvaluationAppService;
        private readonly IEvaluationTypeAppService _evaluationTypeAppService;
        private readonly IAppraisalCategoryAppService _appraisalCategoryAppService;
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;

        public AppraisalCategoryDepartmentController(IDepartmentEvaluationAppService departmentEvaluationAppService,
            IEvaluationTypeAppService evaluationTypeAppService, IAppraisalCategoryAppService appraisalCategoryAppService,
            IEmployeeEvaluationAppService employeeEvaluationAppService)
        {
            _departmentEvaluationAppService = departmentEvaluationAppService;
            _evaluationTypeAppService = evaluationTypeAppService;
            _appraisalCategoryAppService = appraisalCategoryAppService;
            _employeeEvaluationAppService = employeeEvaluationAppService;
        }

        [Audit]
        public ActionResult Index()
        {
            // Without the category-department view permission the unauthorized view is returned
            // instead of the page.
            if (!CheckAuthorization((int)SystemMenus.CategoryDepartmentView))
                return View(UnAuthorized);
            // The current server year is passed to the view in ViewBag.Year.
            ViewBag.Year = DateTime.Now.Year;
            return View();
        }

        /// <summary>
        /// Returns grid rows for one department evaluation. Evaluation type, period and department
        /// code must all be supplied, otherwise an empty list is returned; the other search fields
        /// are optional here.
        /// </summary>
        public ActionResult CategoryDepartment_Read([DataSourceRequest]DataSourceRequest request, DepartmentEvaluationSearch search)
        {
            if (search.SrchEvaluationTypeCode == null || search.SrchEvaluationPeriod == null
                || string.IsNullOrEmpty(search.SrchDepartmentCode))
                return Json(new List<EvaluationTypeCategoryModel>(), JsonRequestBehavior.AllowGet);

            // The evaluation type's category template, with names in the current language; this is
            // the reference the saved categories are compared against.
            var lstDepartmentEvaluationAppraisalCategory = _evaluationTypeAppService.GetEvaluationTypeCategories(search.SrchEvaluationTypeCode, CurrentLanguage);

            // The department's saved evaluation for these search criteria; null means nothing is
            // saved yet, and the template is then returned unchanged.
            var departmentEvaluation = _departmentEvaluationAppService.GetDepartmentEvaluationType(search);
            List<EvaluationTypeCategoryModel> result = new List<EvaluationTypeCategoryModel>();
            if (departmentEvaluation != null)
            {
                // One row per template category. Example: template category mandatory at 30%,
                // saved as optional at 25% gives IsSelected true, IsStatusChanged true, IsAdded
                // false and Percentage 25. If that mandatory category is not saved, the row has
                // IsSelected false, IsAdded true and the template's 30%.
                foreach (var evaluationTypeCategoy in lstDepartmentEvaluationAppraisalCategory)
                {
                    var isCategorySaved = departmentEvaluation.DepartmentEvaluationCategories.Any(p => p.AppraisalCategoryCode == evaluationTypeCategoy.AppraisalCategoryCode);
                    result.Add(new EvaluationTypeCategoryModel
                    {
                        DepartmentEvaluationCode = departmentEvaluation.DepartmentEvaluationCode.GetValueOrDefault(),
                        EvaluationTypeCode = evaluationTypeCategoy.EvaluationTypeCode,
                        EvaluationTypeCategoryCode = evaluationTypeCategoy.EvaluationTypeCategoryCode,
                        IsMandatory = evaluationTypeCategoy.IsMandatory,
                        AppraisalCategoryCode = evaluationTypeCategoy.AppraisalCategoryCode,
                        AppraisalCategoryName = evaluationTypeCategoy.AppraisalCategoryName,
                        IsStatusChanged = (isCategorySaved)
                                                ? (evaluationTypeCategoy.IsMandatory != departmentEvaluation.DepartmentEvaluationCategories.Where(p => p.AppraisalCategoryCode == evaluationTypeCategoy.AppraisalCategoryCode).Select(p => p.IsMandatory).FirstOrDefault())
                                                : false,
                        IsAdded = (evaluationTypeCategoy.IsMandatory )&& (!isCategorySaved),
                        IsSelected = isCategorySaved,
                        Percentage = (isCategorySaved) ? departmentEvaluation.DepartmentEvaluationCategories.Where(p => p.AppraisalCategoryCode == evaluationTypeCategoy.AppraisalCategoryCode).Select(p => p.Percentage).FirstOrDefault() : evaluationTypeCategoy.Percentage,
                    });

                }
                // Saved categories the template no longer contains are appended as rows with
                // IsDeleted true, IsSelected false and EvaluationTypeCategoryCode 0. Their names
                // come from the appraisal category service in Arabic or English, because the
                // template has no entry for them.
                var appraisalCategorylst = lstDepartmentEvaluationAppraisalCategory.Select(p => p.AppraisalCategoryCode).ToList();
                foreach (var item in departmentEvaluation.DepartmentEvaluationCategories.Where(p => !appraisalCategorylst.Contains(p.AppraisalCategoryCode)).ToList())
                {
                    result.Add(new EvaluationTypeCategoryModel
                    {
                        DepartmentEvaluationCode = item.DepartmentEvaluationCode,
                        EvaluationTypeCode = search.SrchEvaluationTypeCode.GetValueOrDefault(),
                        EvaluationTypeCategoryCode = 0,
                        IsMandatory = item.IsMandatory,
                        AppraisalCategoryCode = item.AppraisalCategoryCode,
                        AppraisalCategoryName = (CurrentLanguage == Languages.Arabic) ? _appraisalCategoryAppService.GetById(item.AppraisalCategoryCode).Arabic_Name : _appraisalCategoryAppService.GetById(item.AppraisalCategoryCode).Name,
                        IsSelected = false,
                        IsDeleted = true,
                        Percentage = item.Percentage
                    });
                }
                // Kendo paging, sorting and filtering are applied only after the merged list is
                // built, so appended deleted rows page like the others.
                return Json(result.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // No saved evaluation: the template rows go back as they are, without the selected,
            // added or changed flags set here.
            return Json(lstDepartmentEvaluationAppraisalCategory.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Save department evaluation categories
        /// </summary>
        /// <param name="lstDepartmentEvaluationCategories"></param>
        /// <param name="search"></param>
        /// <returns></returns>
        [HttpPost]
        [JsonFilter(Param = "lstDepartmentEvaluationCategories", JsonDataType = typeof(List<DepartmentEvaluationCategoryModel>))]
        public ActionResult Save(List<DepartmentEvaluationCategoryModel> lstDepartmentEvaluationCategories, DepartmentEvaluationSearch search)
        {

            // Without the category-department edit permission the unauthorized view is returned.
            if (!CheckAuthorization((int)Models.Base.SystemMenus.CategoryDepartmentEdit))
                return View(UnAuthorized);

            try
            {
                // The evaluation code is read from the first posted row, so every row is expected
                // to carry the same code. An empty list throws here, and the catch turns that into
                // the GeneralError response.
                var departmentEvaluationCode = lstDepartmentEvaluationCategories[0].DepartmentEvaluationCode;

                DepartmentEvaluationModel departmentEvaluationOld = null;
                // The old snapshot is loaded only when auditing is enabled and the record already
                // exists. In every other case it stays null, and LogDataSave then writes the
                // insert remarks.
                if (AppSettings.AuditingDataEnabled && departmentEvaluationCode > 0)
                {
                    departmentEvaluationOld = _departmentEvaluationAppService.GetById(departmentEvaluationCode);
                }

                // The current UTC time is converted to client time once, and that value is used
                // for both the Gregorian and the Hijri stamps.
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                var departmentEvaluation = new DepartmentEvaluationModel();
                // A positive code updates the stored evaluation. Its categories are replaced
                // wholesale by the posted list, so categories left out of the post are dropped
                // from the model.
                if (departmentEvaluationCode > 0)
                {
                    departmentEvaluation = _departmentEvaluationAppService.GetById(departmentEvaluationCode);

                    departmentEvaluation.DepartmentEvaluationCategories = lstDepartmentEvaluationCategories;
                    departmentEvaluation.ModificationDate = clientDateTime;
                    departmentEvaluation.ModificationDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime);
                    departmentEvaluation.ModifiedBy = CurrentUser.UserCode;
                }
                else
                {
                    // A code of zero or less creates a new evaluation, filling its remaining
                    // fields from the search criteria.
                    departmentEvaluation.FillAddProperties(search);
                    departmentEvaluation.DepartmentEvaluationCategories = lstDepartmentEvaluationCategories;
                    departmentEvaluation.CreationDate = clientDateTime;
                    departmentEvaluation.CreationDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime);
                    departmentEvaluation.CreatedBy = CurrentUser.UserCode;
                }
                // The service returns the saved evaluation's code, and a positive value is treated
                // as success.
                var resultDepartmentEvaluationCode = _departmentEvaluationAppService.Save(departmentEvaluation);
                if (resultDepartmentEvaluationCode > 0)
                {
                    // Employee rows are updated only after a successful save. Category targets are
                    // synchronised first, then each employee evaluation's status is recalculated.
                    UpdateEmployeeEvaluationDepartment(departmentEvaluation);
                    RecalculateCategoryPercentage(departmentEvaluation);
                }

                bool operationResult;
                string message;
                if (resultDepartmentEvaluationCode > 0)
                {
                    operationResult = true;
                    message = ValidationMessageRes.SaveSuccess;
                }
                else
                {
                    operationResult = false;
                    message = ValidationMessageRes.SaveFailed;
                }

                #region Audit Logging
                // The after-snapshot is re-read from storage only for a successful save with
                // auditing on, and is logged against the old one.
                if (operationResult && AppSettings.AuditingDataEnabled)
                {
                    DepartmentEvaluationModel departmentEvaluationNew;
                    departmentEvaluationNew = _departmentEvaluationAppService.GetById(departmentEvaluation.DepartmentEvaluationCode.GetValueOrDefault());
                    LogDataSave(departmentEvaluationOld, departmentEvaluationNew);
                }
                #endregion Audit Logging

                return Json(new
                {
                    operationResult,
                    message
                });
            }
            catch (Exception ex)
            {
                // Any exception is logged with its full text, and control falls through to the
                // GeneralError response below.
                BLL.Base.LogInterface.WriteLog(ex.ToString(), BLL.Base.LogInterface.LogCategory.Error, "Save Department Evaluation  Error");
            }

            var operationResultExceptoin = false;
            string messageExceptoin = ValidationMessageRes.GeneralError;
            return Json(new
            {
                operationResult = operationResultExceptoin,
                message = messageExceptoin
            });
        }


        /// <summary>
        /// RecalculateCategoryPercentage
        /// </summary>
        private void RecalculateCategoryPercentage(DepartmentEvaluationModel departmentEvaluation)
        {
            // Recalculates the status of every employee evaluation matching the department
            // evaluation's type, period, department and section. Each item is stamped with the
            // current user and the client time before it is updated.
            var clientDateTime = GetClientDateTime(DateTime.UtcNow);
            List<int> EmployeesCodes = new List<int>();
            // When the evaluation is tied to a position, only employees in that position in the
            // current country are included; otherwise an empty code list is passed.
            if ((!string.IsNullOrEmpty(departmentEvaluation.PositionCode)))
            {
                var PositionsCodes = new List<string>() { departmentEvaluation.PositionCode };
                var employeeRepository = new EmployeeRepository(this.ConnectionString, CurrentLanguage);
                EmployeesCodes = employeeRepository.GetEmployeesByPositions(PositionsCodes, CurrentCountry).Select(p => p.EmployeeCode).ToList();
            }

            List<EmployeeEvaluationModel> employeeEvaluations = _employeeEvaluationAppService.GetEmployeeEvaluationList(departmentEvaluation.EvaluationTypeCode, departmentEvaluation.EvaluationPeriodCode, departmentEvaluation.DepartmentCode, departmentEvaluation.SectionCode, EmployeesCodes);
            // The config value is parsed with Convert.ToBoolean: "true" or "false" in any case,
            // null gives false, and any other text throws FormatException.
            bool calcEvaluationByWeightElements = Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrCalcEvaluationByWeightElements").ConfigValue);
            foreach (EmployeeEvaluationModel item in employeeEvaluations)
            {
                item.ModifiedBy = CurrentUser.UserCode;
                item.ModificationDate = clientDateTime;
                item.ModificationDateHijri = ERPWeb.Helper.DateUtilities.ConvertDateToHijri(clientDateTime);
                // Each evaluation is updated on its own call, passing the weight-elements flag
                // read once above.
                _employeeEvaluationAppService.UpdateEmployeeEvaluationStatus(item, calcEvaluationByWeightElements);
            }
        }

        /// <summary>
        /// UpdateEmployeeEvaluationDepartment
        /// </summary>
        private void UpdateEmployeeEvaluationDepartment(DepartmentEvaluationModel departmentEvaluation)
        {
            // Aligns employee evaluation categories with the department's saved categories for the
            // same type, period, department, section and optional position filter.
            List<int> EmployeesCodes = new List<int>();
            if ((!string.IsNullOrEmpty(departmentEvaluation.PositionCode)))
            {
                var PositionsCodes = new List<string>() { departmentEvaluation.PositionCode };
                var employeeRepository = new EmployeeRepository(this.ConnectionString, CurrentLanguage);
                EmployeesCodes = employeeRepository.GetEmployeesByPositions(PositionsCodes, CurrentCountry).Select(p => p.EmployeeCode).ToList();
            }
            List<EmployeeEvaluationCategoryModel> employeeEvaluationCategories = _employeeEvaluationAppService.GetEvaluationCategoryList(departmentEvaluation.EvaluationTypeCode, departmentEvaluation.EvaluationPeriodCode, departmentEvaluation.DepartmentCode, departmentEvaluation.SectionCode, EmployeesCodes);
            // With no matching employee categories there is nothing to align, so nothing is
            // written.
            if (employeeEvaluationCategories.Count > 0)
            {
                var clientDateTime = GetClientDateTime(DateTime.UtcNow);
                var appraisalCategoryCodes = departmentEvaluation.DepartmentEvaluationCategories.Select(x => x.AppraisalCategoryCode).ToList();
                // Employee categories whose appraisal category is no longer in the department list
                // get TargetPercentage 0, and the whole group is updated in one batch.
                var employeeEvaluationCategoryNotInDepartment = employeeEvaluationCategories.Where(p => (!appraisalCategoryCodes.Contains(p.AppraisalCategoryCode))).ToList();
                if (employeeEvaluationCategoryNotInDepartment.Count > 0)
                {
                    employeeEvaluationCategoryNotInDepartment.ForEach(x => x.TargetPercentage = 0);
                    employeeEvaluationCategoryNotInDepartment.ForEach(x => x.ModifiedBy = CurrentUser.UserCode);
                    employeeEvaluationCategoryNotInDepartment.ForEach(x => x.ModificationDate = clientDateTime);
                    _employeeEvaluationAppService.UpdateEmployeeEvaluationCategory(employeeEvaluationCategoryNotInDepartment);
                }

                // For each department category, every employee row with that appraisal category
                // gets the department percentage. Only the first matching row is compared: if it
                // already holds the department value, the whole group is skipped. Example:
                // department 40%, first row 30%, so all matching rows become 40% in one update.
                foreach (var departmentCategories in departmentEvaluation.DepartmentEvaluationCategories)
                {
                    var employeeEvaluationCategoryByDept = employeeEvaluationCategories.Where(p => p.AppraisalCategoryCode == departmentCategories.AppraisalCategoryCode).ToList();
                    if ((employeeEvaluationCategoryByDept.Count > 0 && employeeEvaluationCategoryByDept[0].TargetPercentage != departmentCategories.Percentage))
                    {
                        employeeEvaluationCategoryByDept.ForEach(x => x.TargetPercentage = departmentCategories.Percentage);
                        employeeEvaluationCategoryByDept.ForEach(x => x.ModifiedBy = CurrentUser.UserCode);
                        employeeEvaluationCategoryByDept.ForEach(x => x.ModificationDate = clientDateTime);
                        _employeeEvaluationAppService.UpdateEmployeeEvaluationCategory(employeeEvaluationCategoryByDept);
                    }
                }
            }
        }

        private void LogDataSave(DepartmentEvaluationModel oldEntity, DepartmentEvaluationModel newEntity)
        {
            // The request, user code and connection strings are read here, on the request thread,
            // and the logging thread uses only these captured values.
            var currentRequest = HttpContext.Request;
            int userCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;
            var logThread = new Thread(t =>
            {
                List<Models.Base.LoggingModel> listOfEntities = new List<Models.Base.LoggingModel>();
                // A null old snapshot produces a single entry with the insert remarks and only the
                // new entity; otherwise both snapshots go into one entry with the update remarks.
                if (oldEntity == null)
                {
                    listOfEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        Remarks = "Inserting Department Evaluation",
                        RemarksAr = "إضافة  تقييم الإدارة",
                        AuditType = AuditTypes.Update,
                    });
                }
                else
                {
                    string remarkDescription = "Updating Department Evaluation";
                    string remarkDescriptionAr = "تعديل  تقييم الإدارة";
                    listOfEntities.Add(new LoggingModel
                    {
                        NewEntity = newEntity,
                        OldEntity = oldEntity,
                        Remarks = remarkDescription,
                        RemarksAr = remarkDescriptionAr,
                        AuditType = AuditTypes.Update,
                    });
                }
                // Entries are recorded under the department evaluation setup menu.
                LogAsync(currentRequest, userCode, SystemMenus.DepartmentEvaluationSetup, listOfEntities,
                    connectionString, loggingConnectionString, null);
            })
            {
                // As a background thread it does not keep the process alive, and the request
                // returns without waiting for the log to finish.
                IsBackground = true
            };
            logThread.Start();
        }

        /// <summary>
        /// The JSON answer is output-cached for 60 seconds, so a change saved in that window may
        /// not show at once.
        /// </summary>
        [OutputCache(Duration = 60)]
        public JsonResult CheckMatchingCategoires(DepartmentEvaluationSearch search)
        {
            var operationResult = CheckMatchingCategoiresDepartment(search);
            return Json(operationResult, JsonRequestBehavior.AllowGet);
        }
       
        /// <summary>
        /// Returns true when nothing is saved yet or the saved categories still agree with the
        /// template. Returns false when a saved category is missing from the template, when a saved
        /// category's mandatory flag differs from the template, or when a mandatory template
        /// category is not saved. These are the conditions Read marks as IsDeleted, IsStatusChanged
        /// and IsAdded.
        /// </summary>
        private bool CheckMatchingCategoiresDepartment(DepartmentEvaluationSearch search)
        {
            var departmentEvaluation = _departmentEvaluationAppService.GetDepartmentEvaluationType(search);
            if ((departmentEvaluation == null))
                return true;

            var lstDepartmentEvaluationAppraisalCategory = _evaluationTypeAppService.GetEvaluationTypeCategories(search.SrchEvaluationTypeCode, CurrentLanguage);
            var appraisalCategorylst = lstDepartmentEvaluationAppraisalCategory
                                        .Select(p => p.AppraisalCategoryCode).ToList();

            if (departmentEvaluation.DepartmentEvaluationCategories.Where(p => !appraisalCategorylst.Contains(p.AppraisalCategoryCode)).ToList().Any())
                return false;

            foreach (var evaluationTypeCategoy in lstDepartmentEvaluationAppraisalCategory)
            {
                var isCategorySaved = departmentEvaluation.DepartmentEvaluationCategories.Any(p => p.AppraisalCategoryCode == evaluationTypeCategoy.AppraisalCategoryCode);
                var isChangedCategory = isCategorySaved
                                        ? (evaluationTypeCategoy.IsMandatory != departmentEvaluation.DepartmentEvaluationCategories.Where(p => p.AppraisalCategoryCode == evaluationTypeCategoy.AppraisalCategoryCode)
                                        .Select(p => p.IsMandatory).FirstOrDefault())
                                        : false;
                var isAddedCategory = (evaluationTypeCategoy.IsMandatory) && (!isCategorySaved);
                if (isChangedCategory || isAddedCategory)
                    return false;
            }
            return true;
        }

    }
}
