/*
 * Serves the appraisal screen on which the signed-in employee evaluates colleagues. Read actions
 * find the employees the current user may evaluate in an evaluation type and period, and for a
 * chosen employee return that employee's element groups and open appraisal elements with any
 * values already saved. Save validates and stores the entered items, then stores the shared
 * comment, courses and promotion status for each evaluation category. When the setup calls for it,
 * Save also marks the employee's element record as evaluated and sends notifications and email.
 * EmployeeEvaluation_Read and GetEmployeeEvaluation share one employee list through TempData.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using ERPWeb.Helper;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Models.Base;
using BLL.Appraisal;
using BLL.Base;
using BLL.Common;
using BLL.Personal;
using ERPWeb.Controllers;
using Models.Appraisal;
using Models.Common;
using Models.Personal;
using Unity.Interception.Utilities;
using MenuCode = Models.Base.Resources.MenuRes;
using AppraisalCategoryResources = Models.Appraisal.Resources.AppraisalCategoryRes;
using ValidationMessagesRes = Models.Base.Resources.ValidationMessageRes;
#endregion

namespace ERPWeb.Areas.Appraisal.Controllers
{

    /// <summary>
    /// Every action works on behalf of CurrentUser. Evaluator identity, ownership checks and the
    /// lists of who may be evaluated all come from CurrentUser.EmployeeCode, and a missing code
    /// becomes 0 through GetValueOrDefault.
    /// </summary>
    public class EmployeeEvaluationItemController : BaseController
    {
        #region Properties
        /// <summary>
        /// Application services arrive through the constructor. Repositories such as
        /// EmployeeRepository are instead created per call from ConnectionString and
        /// CurrentLanguage.
        /// </summary>
        private readonly IEmployeeEvaluationAppService _employeeEvaluationAppService;
        private readonly IEmployeeEvaluationItemAppService _employeeEvaluationItemAppService;
        private readonly IDepartmentRelationshipAppService _departmentRelationship;
        private readonly IDepartmentAppraisalElementAppService _departmentAppraisalElement;
        private readonly IEvaluationTypeAppService _evaluationTypeAppService;
        private readonly IEmployeePrivilegeAppService _employeePrivilegeAppService;
        private readonly IAppraisalElementGroupAppService _appraisalElementGroupAppService;
        private readonly IAppraisalElementAppService _appraisalElementAppService;
        private readonly IAppraisalCategoryAppService _appraisalCategoryAppService;
        private readonly IEvaluationTypeEmployeeElementAppService _evaluationTypeEmployeeElementAppService;
        private readonly IEvaluationTypeElementCategoryAppService _evaluationTypeElementCategoryAppService;
        /// <summary>
        /// Carries the employee list from EmployeeEvaluation_Read to the next GetEmployeeEvaluation
        /// call, so that call can reuse the list instead of querying again.
        /// </summary>
        private List<EmployeeModel> EmployeeEvaluation
        {
            // Peek reads the entry without marking it for removal, so it survives later requests
            // until it is overwritten. A missing entry gives an empty list instead of null.
            get => (List<EmployeeModel>)(TempData.Peek("EmployeeEvaluation") ?? new List<EmployeeModel>());
            // Assigning null is how GetEmployeeEvaluation consumes the stored list after returning
            // it once.
            set => TempData["EmployeeEvaluation"] = value;
        }
        #endregion
        #region Constructors
        public EmployeeEvaluationItemController(IEmployeeEvaluationAppService employeeEvaluationAppService, IEmployeeEvaluationItemAppService employeeEvaluationItemAppService, IDepartmentRelationshipAppService departmentRelationship, IDepartmentAppraisalElementAppService departmentAppraisalElement, IEvaluationTypeAppService evaluationTypeAppService, IEmployeePrivilegeAppService employeePrivilegeAppService, IAppraisalElementGroupAppService appraisalElementGroupAppService, IAppraisalElementAppService appraisalElementAppService, IAppraisalCategoryAppService appraisalCategoryAppService, IEvaluationTypeEmployeeElementAppService evaluationTypeEmployeeElementAppService, IEvaluationTypeElementCategoryAppService evaluationTypeElementCategoryAppService)
        {
            _employeeEvaluationAppService = employeeEvaluationAppService;
            _employeeEvaluationItemAppService = employeeEvaluationItemAppService;
            _departmentRelationship = departmentRelationship;
            _departmentAppraisalElement = departmentAppraisalElement;
            _evaluationTypeAppService = evaluationTypeAppService;
            _employeePrivilegeAppService = employeePrivilegeAppService;
            _appraisalElementGroupAppService = appraisalElementGroupAppService;
            _appraisalElementAppService = appraisalElementAppService;
            _appraisalCategoryAppService = appraisalCategoryAppService;
            _evaluationTypeEmployeeElementAppService = evaluationTypeEmployeeElementAppService;
            _evaluationTypeElementCategoryAppService = evaluationTypeElementCategoryAppService;

        }
        #endregion
        #region Actions
        /// <summary>
        /// Without read permission on the evaluation menu, the unauthorized view is returned and
        /// nothing else is loaded.
        /// </summary>
        [Audit]
        public ActionResult Index()
        {
            if (!CheckAuthorization((int)SystemMenus.EmployeeEvaluation_Read))
            {
                return View(UnAuthorized);
            }
            // The competency types are put in the ViewBag for the page to use.
            var commonHelper = new CommonHelper();
            ViewBag.CompetencyTypes = commonHelper.GetCompetencyTypes();
            // A user with no linked employee gets empty department and employee codes, and the
            // page has to work without a preselected evaluator.
            if (!CurrentUser.EmployeeCode.HasValue)
            {
                ViewBag.DepartmentCode = string.Empty;
                ViewBag.EmployeeCode = string.Empty;
            }
            else
            {
                // Looks up the user's own employee record so the page starts from the user's
                // department.
                var currentEmp = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(CurrentUser.EmployeeCode.GetValueOrDefault());
                ViewBag.DepartmentCode = currentEmp.DepartmentCode;
                ViewBag.EmployeeCode = currentEmp.EmployeeCode;
            }
            return View();
        }
        
        /// <summary>
        /// Returns the element groups that head the element grid for the chosen employee,
        /// evaluation type and categories. DepartmentAppraisalElement_Read is then called with one
        /// of these group codes to fill each group.
        /// </summary>
        public ActionResult gridElementGroup_Read([DataSourceRequest]DataSourceRequest request, PositionsAppraisalElementSrch srch)
        {
            // An EmployeeId of 0 means no employee is selected yet. A plain empty JSON array is
            // returned without touching the employee repository.
            if (srch.EmployeeId == 0)
            {
                return Json(new List<AppraisalElementGroupModel>(), JsonRequestBehavior.AllowGet);
            }
            IList<AppraisalElementGroupModel> elementGroupLst = new List<AppraisalElementGroupModel>();
            // The search is completed from the employee's own record, so the client sends only the
            // employee id and the elements follow that employee's department, position and
            // section.
            var currentEmp = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(srch.EmployeeId);
            srch.DepartmentCode = currentEmp.DepartmentCode;
            srch.PositionCode = currentEmp.PositionCode;
            srch.SectionCode = currentEmp.SectionCode;
            // Limits the lookup to elements that are not closed.
            srch.IsClosed = false;
            IList<EmployeeEvaluationItemModel> elementLst = _departmentAppraisalElement.GetPositionsAppraisalElements(CurrentLanguage, srch);
            // Element codes configured for this evaluation type and the chosen categories.
            var appraisalElementCodeLst = _evaluationTypeAppService.GetEvaluationTypeCategoryElementCodes(srch.EvaluationTypeCode, srch.appraisalCategoryCodesList);
            // An empty code list means the type sets no element limit, so every position element
            // is kept. For example, codes {11, 12} reduce elements {11, 13} to {11}, while an
            // empty list keeps both.
            if (appraisalElementCodeLst.Count > 0)
            {
                elementLst = elementLst.Where(p => appraisalElementCodeLst.Contains(p.AppraisalElementCode)).ToList();
            }
            // Collects one group code per element, so the list can hold repeats, and 0 stands for
            // an element with no group.
            var elementGroup = elementLst.Select(p => p.AppraisalElementGroupCode).ToList();
            // When the evaluation type does not display elements in groups, a single pseudo group
            // with code 0 and an empty name is returned. DepartmentAppraisalElement_Read then
            // resets every element to group 0 so that this one group shows them all.
            if (!_evaluationTypeAppService.GetById(srch.EvaluationTypeCode).DisplayElementsInGroups)
            {
                AppraisalElementGroupModel noGroup = new AppraisalElementGroupModel()
                {
                    AppraisalElementGroupCode = 0,
                    AppraisalElementGroupName = Models.Appraisal.Resources.DepartmentAppraisalElementRes.MsgWithOutGroup,
                };
                elementGroupLst.Add(noGroup);
                // Clears the name just set from the resource, so the single group shows no
                // heading.
                elementGroupLst[0].AppraisalElementGroupName = string.Empty;
                return Json(elementGroupLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
            }
            // Adds a "without group" entry first when any element has no group, so ungrouped
            // elements still get a place in the grid.
            if (elementGroup.Contains(0))
            {
                AppraisalElementGroupModel noGroup = new AppraisalElementGroupModel()
                {
                    AppraisalElementGroupCode = 0,
                    AppraisalElementGroupName = Models.Appraisal.Resources.DepartmentAppraisalElementRes.MsgWithOutGroup,
                };
                elementGroupLst.Add(noGroup);
            }
            // The service resolves the collected codes into group models, which follow the
            // "without group" entry if one was added.
            var models = _appraisalElementGroupAppService.GetElementGroupByCodes(CurrentLanguage, elementGroup);
            elementGroupLst.AddRange(models);
            return Json(elementGroupLst.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the grid rows for one employee. It takes the position's open elements, applies
        /// the manager-chosen element rules when they are enabled, narrows to the requested group,
        /// and merges in the current user's saved item codes and actual values for that employee.
        /// </summary>
        public ActionResult DepartmentAppraisalElement_Read([DataSourceRequest]DataSourceRequest request, PositionsAppraisalElementSrch srch, int? appraisalElementGroupCode)
        {
            // Without a selected employee an empty list is returned, matching
            // gridElementGroup_Read.
            if (srch.EmployeeId == 0)
            {
                return Json(new List<EmployeeEvaluationItemModel>(), JsonRequestBehavior.AllowGet);
            }
            var currentEmp = new EmployeeRepository(ConnectionString, CurrentLanguage).GetById(srch.EmployeeId);
            srch.DepartmentCode = currentEmp.DepartmentCode;
            srch.PositionCode = currentEmp.PositionCode;
            srch.SectionCode = currentEmp.SectionCode;
            srch.IsClosed = false;
            // The employee's level chooses the level-specific description of each element in the
            // loop below.
            var currentEmpLevel = currentEmp.LevelCode;
            IList<EmployeeEvaluationItemModel> elementLst = _departmentAppraisalElement.GetPositionsAppraisalElements(CurrentLanguage, srch);
            #region checkAddOpinionEvaluationElement
            // Evaluation categories matching the search. They are used to fetch the items already
            // saved, and those items give existing rows their item code and actual value.
            var employeeEvaluationCatLst = _employeeEvaluationAppService.GetemployeeEvaluationCategory(srch);
            // Fetches the items saved by the current user as evaluator, so each evaluator sees
            // only their own earlier entries.
            var GetEmployeeEvaluation = _employeeEvaluationItemAppService.GetEmployeeEvaluationItem(employeeEvaluationCatLst, CurrentUser.EmployeeCode.GetValueOrDefault());
            // This section runs only when the config parameter is true and the element type is 1.
            // In that case the element list for matching categories is replaced by the chosen
            // element list.
            if (Convert.ToBoolean(CommonHelper.GetConfigParameter("AppWorkingWithNotifEvaluationElements").ConfigValue) && srch.ElementTypeCode == 1)// Add Opinion Evaluation Element from Manager
            {
                var srchElement = new EvaluationTypeEmployeeSearch()
                {
                    EmployeeId = srch.EmployeeId,
                    EvaluationPeriodCode = srch.EvaluationPeriodCode,
                    EvaluationTypeCode = srch.EvaluationTypeCode,
                };

                // The employee-specific final element list is preferred. If it has no rows, the
                // element-category list configured on the evaluation type is used instead.
                var evaluationEmployeeElements = _evaluationTypeEmployeeElementAppService.GetElementFinalDetailForEmployee(srchElement);
                var appraisalCategoryCodes = evaluationEmployeeElements.Select(x => x.AppraisalCategoryCode).Distinct().ToList();
                var appraisalElements = evaluationEmployeeElements.Select(x => x.AppraisalElementCode).ToList();

                if (evaluationEmployeeElements.Count == 0)
                {
                    var evaluationTypeCategoryElements = _evaluationTypeElementCategoryAppService.GetElementCategoryDetail(srchElement);
                    appraisalCategoryCodes = evaluationTypeCategoryElements.Select(x => x.AppraisalCategoryCode).Distinct().ToList();
                    appraisalElements = evaluationTypeCategoryElements.Select(x => x.AppraisalElementCode).ToList();
                }

                // Runs only when one of those categories is among the categories being evaluated.
                // Otherwise the position's elements are left unchanged.
                if (appraisalCategoryCodes.Any(x => srch.appraisalCategoryCodesList.Any(y => y == x)))
                {
                    // Within those categories, drops every element that is not in the chosen list.
                    // For example, with categories {7} and elements {11, 12}, position elements 11
                    // and 13 of category 7 and 20 of category 8 become 11 and 20, since 13 is
                    // removed and 20 is in another category.
                    var elementDetailExcludeList = elementLst.Where(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode) && !appraisalElements.Contains(x.AppraisalElementCode)).Select(x => x.AppraisalElementCode).ToList();

                    if (elementDetailExcludeList.Count > 0)
                    {
                    elementLst = elementLst.Where(x => !elementDetailExcludeList.Contains(x.AppraisalElementCode)).ToList();
                    }

                    // Flags the kept chosen elements with IsFromManger. Save reads this flag to
                    // build the final detail rows.
                    elementLst.Where(x => appraisalElements.Contains(x.AppraisalElementCode)).ToList().ForEach(x => x.IsFromManger = true);

                    //update Current Element
                    var empEvaluationEntity = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElement(srchElement);
                    // Once the employee's element record is evaluated, the chosen elements are
                    // disabled so their rows can no longer be changed.
                    if (empEvaluationEntity != null && empEvaluationEntity.IsEvaluated)
                    {
                        elementLst.Where(x => appraisalElements.Contains(x.AppraisalElementCode)).ToList().ForEach(x => x.IsDisable = true);
                    }
                }
            }
            #endregion
            // Pairs with the single group code 0 from gridElementGroup_Read. Without this reset,
            // elements that keep their real group code would not match the group 0 filter below.
            if (!_evaluationTypeAppService.GetById(srch.EvaluationTypeCode).DisplayElementsInGroups && appraisalElementGroupCode.HasValue)
            {
                elementLst.ForEach(p => p.AppraisalElementGroupCode = 0);
            }

            // With no group code, all elements are returned ungrouped.
            if (appraisalElementGroupCode.HasValue)
            {
                var groupCode = appraisalElementGroupCode.GetValueOrDefault();
                elementLst = elementLst.Where(p => p.AppraisalElementGroupCode == groupCode).ToList();
            }
            var listEvaluationItems = new List<EmployeeEvaluationItemModel>();
            foreach (var positionsElement in elementLst)
            {
                // Rewrites the search in place so the category lookup below matches only this
                // element's category. This also overwrites the client's category list for the rest
                // of the request.
                srch.appraisalCategoryCodesList = new List<int>();
                srch.appraisalCategoryCodesList.Add(positionsElement.AppraisalCategoryCode);
                // Takes the first evaluation category code for the element's category, and the
                // saved item is tied to that code.
                var employeeEvaluationCategoryCode = _employeeEvaluationAppService.GetemployeeEvaluationCategory(srch)[0];
                // A missing employee level is passed as 0.
                var appElementLevel = _appraisalElementAppService.GetAppraisalElementLevel(positionsElement.AppraisalElementCode, currentEmpLevel.GetValueOrDefault());
                string appraisalElementDscr = positionsElement.AppraisalElementDescName;
                // When a level-specific description exists, it replaces the element's own
                // description in the current language.
                if (appElementLevel != null)
                {
                    appraisalElementDscr = CurrentLanguage == Languages.Arabic ? appElementLevel.DescriptionAr : appElementLevel.DescriptionEn;
                }

                // An EmployeeEvaluationItemCode of 0 marks a row the current user has not saved
                // before, and Save inserts such a row instead of updating it. Unsaved rows also
                // get an ActualValue of 0.
                listEvaluationItems.Add(new EmployeeEvaluationItemModel
                {
                    EmployeeEvaluationItemCode = GetEmployeeEvaluation?.Where(p => p.AppraisalElementCode == positionsElement.AppraisalElementCode).Select(p => p.EmployeeEvaluationItemCode).FirstOrDefault() ?? default(int),
                    EmployeeEvaluationCategoryCode = employeeEvaluationCategoryCode,
                    AppraisalElementCode = positionsElement.AppraisalElementCode,
                    AppraisalElementName = positionsElement.AppraisalElementName,
                    AppraisalElementDescName = appraisalElementDscr,
                    AppraisalElementGroupCode = positionsElement.AppraisalElementGroupCode,
                    TargetValue = positionsElement.TargetValue,
                    ElementWeight = positionsElement.ElementWeight,
                    AppraisalCategoryCode = positionsElement.AppraisalCategoryCode,
                    AppraisalCategoryName = positionsElement.AppraisalCategoryName,
                    IsDisable = positionsElement.IsDisable,
                    IsFromManger = positionsElement.IsFromManger,
                    ActualValue = GetEmployeeEvaluation?.Where(p => p.AppraisalElementCode == positionsElement.AppraisalElementCode).Select(p => p.ActualValue).FirstOrDefault() ?? 0,
                });
            }
            // The Kendo request applies the grid's paging, sorting and filtering to the built
            // rows.
            return Json(listEvaluationItems.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// JsonFilter binds lstEvaluationItem from the posted JSON body into the item list.
        /// </summary>
        [HttpPost]
        [JsonFilter(Param = "lstEvaluationItem", JsonDataType = typeof(List<EmployeeEvaluationItemModel>))]
        public ActionResult Save(List<EmployeeEvaluationItemModel> lstEvaluationItem, List<int> appraisalCategoryCodes, int employeeId, int evaluationTypeCode, int evaluationPeriodCode, int categoryTypeCode, string comment, string trainingNote, List<int> courseLst, bool isSentToEmployee, int? promotionStatusCode)
        {
            // Write permission is checked before anything is validated or stored.
            if (!CheckAuthorization((int)SystemMenus.EmployeeEvaluation_Write))
            {
                return View(UnAuthorized);
            }
            // One client-local timestamp is used for every item in this save, so creation and
            // modification dates match across the batch.
            var currentDate = GetClientDateTime(DateTime.UtcNow);
            string validEvaluateMessage;
            try
            {
                // Rejects the whole save, with the reason message, when the evaluation-type rules
                // forbid this evaluator and employee pair.
                if (NotValidToEvaluate(appraisalCategoryCodes, employeeId, evaluationTypeCode, evaluationPeriodCode, categoryTypeCode, out validEvaluateMessage))
                {
                    return Json(new { result = false, msg = validEvaluateMessage });
                }

                // Set when any selected category is for managers. Only then is the employee
                // element record updated and the notification sent.
                var sendEmailToHr = false;

                foreach (var appraisalCategoryCode in appraisalCategoryCodes)
                {
                    var appraisalCategory = _appraisalCategoryAppService.GetById(appraisalCategoryCode);
                    sendEmailToHr = sendEmailToHr || appraisalCategory.ForManagers;
                    if (appraisalCategory.ForManagers)
                    {
                        // A manager category with a minimum element count needs at least that many
                        // elements for the current user before anything is saved. For example, a
                        // minimum of 3 with a count of 2 rejects the request and formats the
                        // minimum into the message.
                        if (appraisalCategory.MinElementsCount != null)
                        {
                            var appraisalElementCount = _appraisalElementAppService.GetAppraisalElementCountByCategoryCode(appraisalCategoryCode, CurrentUser.UserCode);
                            if (appraisalElementCount < appraisalCategory.MinElementsCount)
                            {
                                return Json(new
                                {
                                    result = false,
                                    msg = string.Format(AppraisalCategoryResources.MinElementsCountForAppraisalCategory,
                                        appraisalCategory.MinElementsCount)
                                });
                            }
                        }
                    }
                }
                // When the config parameter asks for weight-based calculation, the weights within
                // each evaluation category may total at most 100.
                if (Convert.ToBoolean(CommonHelper.GetConfigParameter("APPrCalcEvaluationByWeightElements").ConfigValue))
                {
                    foreach (int evaluationCategoryCode in lstEvaluationItem.Select(x => x.EmployeeEvaluationCategoryCode).Distinct().ToList())
                    {
                        // Summing nullable weights skips null weights. For example, 60 and 50 give
                        // 110, which is rejected, while 60, 40 and null give 100, which passes.
                        double? sumWeight = lstEvaluationItem.Where(x => x.EmployeeEvaluationCategoryCode == evaluationCategoryCode).Select(x => x.ElementWeight).Sum();
                        if (sumWeight > 100)
                        {
                            return Json(new
                            {
                                result = false,
                                msg = Models.Appraisal.Resources.AppraisalElementRes.ElementWeightShouldBeLessThanHundredPercentageForCategory
                            });
                        }
                    }
                }

                // The response flags. result ends true only when every item saved. With an empty
                // item list it stays false and the message stays empty.
                bool result = false;
                string msg = "";
                // Latches on the first failure, so later successful items cannot turn result back
                // to true.
                bool saveFailed = false;
                foreach (var evaluationItem in lstEvaluationItem)
                {
                    // A code above 0 means the item already exists and is updated. A code of 0 or
                    // null is inserted.
                    bool isEditing = evaluationItem.EmployeeEvaluationItemCode > 0;
                    if (isEditing)
                    {
                        evaluationItem.ModifiedBy = CurrentUser.UserCode;
                        evaluationItem.ModificationDate = currentDate;
                        evaluationItem.ModificationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
                        var evaluationItemLocal = _employeeEvaluationItemAppService.GetById(evaluationItem.EmployeeEvaluationItemCode.GetValueOrDefault());
                        // An existing item may be changed only by the employee who first evaluated
                        // it. Another evaluator's item is skipped, and the batch is reported as
                        // failed while the remaining items are still processed.
                        if (evaluationItemLocal.EvaluatedByEmpCode != CurrentUser.EmployeeCode.GetValueOrDefault())
                        {
                            saveFailed = true;
                            result = false;
                            msg = ValidationMessagesRes.SaveFailed;
                            continue;
                        }
                        // Copies the ownership and creation fields from the stored row, so the
                        // client cannot alter them through the posted model.
                        evaluationItem.EvaluatedByEmpCode = evaluationItemLocal.EvaluatedByEmpCode;
                        evaluationItem.CreatedBy = evaluationItemLocal.CreatedBy;
                        evaluationItem.CreationDate = evaluationItemLocal.CreationDate;
                        evaluationItem.CreationDateHijri = evaluationItemLocal.CreationDateHijri;
                    }
                    else
                    {
                        // A new item belongs to the current employee as evaluator and is stamped
                        // with the shared creation time.
                        evaluationItem.EvaluatedByEmpCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                        evaluationItem.CreatedBy = CurrentUser.UserCode;
                        evaluationItem.CreationDate = currentDate;
                        evaluationItem.CreationDateHijri = DateUtilities.ConvertDateToHijri(currentDate);
                    }

                    // With data auditing enabled, the stored row is read before saving so the log
                    // can record both the old and new values.
                    EmployeeEvaluationItemModel oldEvaluationItem = null;
                    if (evaluationItem.EmployeeEvaluationItemCode != null && AppSettings.AuditingDataEnabled)
                    {
                        oldEvaluationItem = _employeeEvaluationItemAppService.GetById(evaluationItem.EmployeeEvaluationItemCode.GetValueOrDefault());
                    }
                    int saveResult = _employeeEvaluationItemAppService.Save(evaluationItem);

                    // For an update, a result of 0 still counts as saved, while an insert must
                    // return a positive value.
                    bool itemSaved = saveResult > 0 || (saveResult == 0 && isEditing);
                    if (itemSaved && !saveFailed)
                    {
                        result = true;
                        msg = ValidationMessagesRes.SaveSuccess;
                    }
                    else
                    {
                        saveFailed = true;
                        result = false;
                        msg = ValidationMessagesRes.SaveFailed;
                    }

                    // Each saved item is read back after the save and logged on a background
                    // thread through LogDataSave.
                    if (itemSaved && AppSettings.AuditingDataEnabled)
                    {
                        var evaluation = _employeeEvaluationItemAppService.GetById(evaluationItem.EmployeeEvaluationItemCode.GetValueOrDefault());
                        LogDataSave(oldEvaluationItem, evaluation);
                    }
                }

                // The comment, courses and promotion status are stored only when every item saved.
                if (result)
                {
                    // One comment, course and promotion record is written per distinct evaluation
                    // category. Each copy carries the same comment, training note, course list and
                    // promotion status.
                    List<int> evaluationCategoryCodes = lstEvaluationItem.Select(p => p.EmployeeEvaluationCategoryCode).Distinct().ToList();
                    foreach (int evaluationCategoryCode in evaluationCategoryCodes)
                    {
                        EvaluationItemCommentModel commentModel = new EvaluationItemCommentModel();
                        commentModel.EmployeeEvaluationCategoryCode = evaluationCategoryCode;
                        commentModel.EmployeeCode = employeeId;
                        commentModel.Comment = comment;
                        commentModel.TrainingNote = trainingNote;
                        commentModel.EvaluatedByEmpCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                        _employeeEvaluationItemAppService.SaveComment(commentModel);

                        EvaluationItemCourseModel courseModel = new EvaluationItemCourseModel();
                        courseModel.EmployeeEvaluationCategoryCode = evaluationCategoryCode;
                        courseModel.EmployeeCode = employeeId;
                        courseModel.EvaluatedByEmpCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                        _employeeEvaluationItemAppService.SaveCourse(courseModel, courseLst);

                        EvaluationItemPromotionStatusModel promotionModel = new EvaluationItemPromotionStatusModel();
                        promotionModel.EmployeeEvaluationCategoryCode = evaluationCategoryCode;
                        promotionModel.EmployeeCode = employeeId;
                        // A missing promotion status is stored as 0.
                        promotionModel.PromotionStatusCode = promotionStatusCode.GetValueOrDefault();
                        promotionModel.EvaluatedByEmpCode = CurrentUser.EmployeeCode.GetValueOrDefault();
                        _employeeEvaluationItemAppService.SavePromotionStatus(promotionModel);
                    }

                    var appWorkingWithNotifEvaluationElements = Convert.ToBoolean(CommonHelper.GetConfigParameter("AppWorkingWithNotifEvaluationElements").ConfigValue);
                    // The employee element record is finalized only when there is a manager
                    // category, the opinion-element config is on, and the client marked the
                    // evaluation as sent to the employee.
                    if (sendEmailToHr && appWorkingWithNotifEvaluationElements && isSentToEmployee)
                    {
                        var srchElement = new EvaluationTypeEmployeeSearch()
                        {
                            EmployeeId = employeeId,
                            EvaluationPeriodCode = evaluationPeriodCode,
                            EvaluationTypeCode = evaluationTypeCode,
                        };

                        var evaluationTypeEmployeeElement = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElement(srchElement);
                        // With no existing record for this employee, type and period, a new record
                        // is created that is already sent, approved by the manager and evaluated.
                        // Its detail rows come from the items flagged IsFromManger.
                        if (evaluationTypeEmployeeElement == null)
                        {
                            evaluationTypeEmployeeElement = new EvaluationTypeEmployeeElementModel();
                            evaluationTypeEmployeeElement.EvaluationTypeCode = evaluationTypeCode;
                            evaluationTypeEmployeeElement.EvaluationPeriodCode = evaluationPeriodCode;
                            evaluationTypeEmployeeElement.EmployeeCode = employeeId;
                            evaluationTypeEmployeeElement.CreatedBy = CurrentUser.UserCode;
                            evaluationTypeEmployeeElement.CreationDate = GetClientDateTime(DateTime.Now);
                            evaluationTypeEmployeeElement.IsSentToManger = true;
                            evaluationTypeEmployeeElement.IsFinalSentToEmployee = true;
                            evaluationTypeEmployeeElement.FinalSentToEmployeeDate = GetClientDateTime(DateTime.Now);
                            evaluationTypeEmployeeElement.ApprovedByTypeCode = (int)EvaluationElementApprovedByEnum.Manager;
                            evaluationTypeEmployeeElement.IsEvaluated = true;
                            evaluationTypeEmployeeElement.EvaluatedDate = GetClientDateTime(DateTime.Now);
                            evaluationTypeEmployeeElement.EvaluatedByUserCode = CurrentUser.UserCode;
                            // Only items that DepartmentAppraisalElement_Read marked as chosen
                            // become final detail rows, each approved with the entered target and
                            // actual values.
                            evaluationTypeEmployeeElement.EvaluationTypeEmployeeElementFinalDetails = lstEvaluationItem.Where(x => x.IsFromManger)
                                .Select(p => new EvaluationTypeEmployeeElementFinalDetailModel()
                                {
                                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                                    AppraisalElementCode = p.AppraisalElementCode,
                                    IsApproved = true,
                                    TargetValue = (int)p.TargetValue,
                                    ActualValue = p.ActualValue
                                }).ToList();

                            _evaluationTypeEmployeeElementAppService.Save(evaluationTypeEmployeeElement);
                            SendEmailAndNotifications(evaluationTypeEmployeeElement);
                        }
                        else
                        {
                            // An existing record is updated only once. It must not yet have an
                            // evaluate-approval type and must not be evaluated, so later saves
                            // leave it and its notifications alone.
                            if (!evaluationTypeEmployeeElement.EvaluateApprovedByTypeCode.HasValue && !evaluationTypeEmployeeElement.IsEvaluated)
                            {
                                evaluationTypeEmployeeElement.IsEvaluated = true;
                                evaluationTypeEmployeeElement.EvaluatedDate = GetClientDateTime(DateTime.Now);
                                evaluationTypeEmployeeElement.EvaluatedByUserCode = CurrentUser.UserCode;

                                // Copies the entered target and actual values onto the matching
                                // detail rows and approves every row, including rows that had no
                                // posted item.
                                evaluationTypeEmployeeElement.EvaluationTypeEmployeeElementFinalDetails.ForEach(x =>
                                {
                                    var evaluationItem = lstEvaluationItem.FirstOrDefault(w => w.AppraisalElementCode == x.AppraisalElementCode);
                                    if (evaluationItem != null)
                                    {
                                        x.ActualValue = evaluationItem.ActualValue;
                                        x.TargetValue = (int)evaluationItem.TargetValue;
                                    }
                                    x.IsApproved = true;
                                    x.EvaluationTypeEmployeeElement = null;
                                });
                                // Only the detail rows and evaluation flags are saved here,
                                // through SaveElementFinalDetail instead of a full record save.
                                _evaluationTypeEmployeeElementAppService.SaveElementFinalDetail(evaluationTypeEmployeeElement);
                                SendEmailAndNotifications(evaluationTypeEmployeeElement);
                            }
                        }
                    }

                }
                return Json(new { result = result, msg = msg });
            }
            catch (Exception ex)
            {
                // Any exception in validation or saving is logged and becomes the general error
                // response. Items saved before the exception stay saved.
                LogInterface.WriteLog(ex.ToString(), LogInterface.LogCategory.Exception, "Save Employee Evaluation  Error", false);
            }
            return Json(new { result = false, msg = ValidationMessagesRes.GeneralError });
        }

        /// <summary>
        /// Notifies the evaluated employee's users, and HR users when the manager stage says so,
        /// then emails them. Any exception is written to the console and returns false, so a failed
        /// notification does not fail the save.
        /// </summary>
        public bool SendEmailAndNotifications(EvaluationTypeEmployeeElementModel evaluationTypeEmployeeElement)
        {
            try
            {
                List<int?> employeeCodeLst = new List<int?>() { evaluationTypeEmployeeElement.EmployeeCode };
                var users = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetEmployeesUsers(employeeCodeLst);
                var notifHrStage = _evaluationTypeEmployeeElementAppService.GetNotifEvaluationStageById((int)EvaluationElementStageEnum.Manager);
                // The manager stage of the notification setup decides whether HR users are added
                // to the recipients.
                if (notifHrStage.IsSendToHr)
                {
                    var usersHr = new SecurityUserRepository(ConnectionString, CurrentLanguage).GetUsersIsHr();
                    users.AddRange(usersHr);
                }
                // The element record's code becomes the entity code on the notification and the
                // attachment record code on the email. A record without a code gives 0.
                int entityCode = evaluationTypeEmployeeElement.EvaluationTypeEmployeeElementCode.GetValueOrDefault();
                EvaluationTypeModel evaluationType = _evaluationTypeAppService.GetById(evaluationTypeEmployeeElement.EvaluationTypeCode);
                EvaluationPeriodModel evaluationPeriod = _evaluationTypeAppService.GetEvaluationPeriodById(evaluationTypeEmployeeElement.EvaluationPeriodCode);
                EmailTemplateModel emailTemplate = GetEmailTemplate(evaluationType, evaluationPeriod);
                SendEmailAndNotification(entityCode, users, emailTemplate);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Loads the fixed email template and renders its Razor body with the evaluation type names
        /// and period dates. The subject is left as stored.
        /// </summary>
        private EmailTemplateModel GetEmailTemplate(EvaluationTypeModel evaluationType, EvaluationPeriodModel evaluationPeriod)
        {
            int emailTemplatedCode = 338;
            EmailTemplateModel emailTemplate = new EmailTemplateRepository(ConnectionString, CurrentLanguage).GetEmailTemplate(emailTemplatedCode);
            SendNotificationToMangerFields sendNotificationToMangerField = new SendNotificationToMangerFields();
            sendNotificationToMangerField.EvaluationTypeAr = evaluationType.Arabic_Name;
            sendNotificationToMangerField.EvaluationTypeEn = evaluationType.Name;
            // Dates use the yyyy-MM-dd format. A missing period date becomes DateTime.MinValue and
            // shows as 0001-01-01.
            sendNotificationToMangerField.PeriodFromDate = evaluationPeriod.PeriodFromDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            sendNotificationToMangerField.PeriodToDate = evaluationPeriod.PeriodToDate.GetValueOrDefault().ToString("yyyy-MM-dd");
            // Replaces the template body with the rendered text. The notification and the email
            // both use this rendered body.
            emailTemplate.Body = emailTemplate.Body.RazorParse(sendNotificationToMangerField);
            return emailTemplate;
        }
        /// <summary>
        /// Email goes out only after the in-app notification step succeeds, using the same subject
        /// and body.
        /// </summary>
        private void SendEmailAndNotification(int entityCode, List<SecurityUserModel> notifiedUsers, EmailTemplateModel emailTemplate)
        {
            // Copies the connection string and language into locals, and these values are passed
            // to the notification and mail helpers.
            string connectionString = ConnectionString;
            Languages currentLanguage = CurrentLanguage;

            // Maps the branch's email files folder to a physical path. A null folder maps the
            // empty path.
            string physicalPath = Server.MapPath(CommonHelper.SelectedBranch.EmailFilesFolder ?? "");


            if (SendNotificationToUsers(connectionString, currentLanguage, entityCode, emailTemplate, notifiedUsers))
            {
                List<System.Net.Mail.MailAddress> sendEmailToLst = GetToMailingList(notifiedUsers);

                // No email is sent when none of the users yields a mailing address.
                if (sendEmailToLst != null && sendEmailToLst.Any())
                {
                    SendMailWithEmbeddedImagesAsync(
                        connectionString,
                        sendEmailToLst,
                        null,
                        null,
                        emailTemplate.Subject,
                        emailTemplate.Body,
                        physicalPath,
                        attachmentEntityCode: "EmployeeIsEvaluated",
                        attachmentRecordCode: entityCode,
                        attachmentEntryFormCode: 8);
                }
            }
        }

        /// <summary>
        /// Creates one notification with an unread entry for each user. It returns true when the
        /// repository reports a positive result, and also when there are no users, so an empty
        /// recipient list still counts as success.
        /// </summary>
        private bool SendNotificationToUsers(string connectionString, Languages currentLanguage, int entityCode, EmailTemplateModel emailTemplate, List<SecurityUserModel> users)
        {
            if (users == null || users.Count == 0)
            {
                return true;
            }
            else
            {
                // The notification links to the evaluation employee element page in the Appraisal
                // area.
                NotificationModel notification = new NotificationModel()
                {
                    NotificationTypeCode = 338,
                    EntityCode = entityCode,
                    Subject = emailTemplate.Subject,
                    Body = emailTemplate.Body,
                    CreatedBy = CurrentUser.UserCode,
                    CreationDate = DateTime.Now,
                    NotificationUrl = Url.Action("Index", "EvaluationEmployeeElement", new { Area = "Appraisal" })
                };

                foreach (var user in users)
                {
                    notification.NotificationUsers.Add(new NotificationUserModel
                    {
                        UserCode = user.SecurityUserCode.GetValueOrDefault(),
                        IsReaded = false
                    });
                }

                NotificationRepository notificationRep = new NotificationRepository(connectionString, currentLanguage);
                notificationRep.Add(notification);

                // Success depends on the repository's OperationResult after Add.
                return notificationRep.OperationResult > 0;
            }
        }

        /// <summary>
        /// Returns true, with the reason in validEvaluateMessage, when the evaluation type forbids
        /// this evaluation. Only the manager and supervisor category types are checked, and other
        /// category types always pass.
        /// </summary>
        bool NotValidToEvaluate(List<int> appraisalCategoryCodes, int employeeId, int evaluationTypeCode, int evaluationPeriodCode, int categoryTypeCode, out string validEvaluateMessage)
        {
            validEvaluateMessage = "";
            var isManager = categoryTypeCode == (int)AppraisalEvaluationCategoryTypeEnum.Manager;
            if (!isManager)
            {
                var isSupervisor = categoryTypeCode == (int)AppraisalEvaluationCategoryTypeEnum.Supervisor;
                if (!isSupervisor)
                {
                    return false;
                }
            }
            // Both restrictions come from the evaluation type setup and are checked in order, so
            // the previously-evaluated message wins when both apply.
            EvaluationTypeModel evaluationTypeModel = _evaluationTypeAppService.GetById(evaluationTypeCode);
            bool notAllowedEvaluateSameEmployeesPreviouslyEvaluated = evaluationTypeModel.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeesPreviouslyEvaluated;
            bool notAllowedEvaluateSameEmployeeWhoEvaluatedYou = evaluationTypeModel.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeeWhoEvaluatedYou;
            // Blocks evaluating an employee whom the current employee already evaluated in these
            // categories and period.
            if (notAllowedEvaluateSameEmployeesPreviouslyEvaluated)
            {
                bool isEvaluatedBefor = _employeeEvaluationAppService.CheckIsEvaluatedBeforByCurrentEmployee(evaluationTypeCode, CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodes, evaluationPeriodCode, employeeId);
                if (isEvaluatedBefor)
                {
                    validEvaluateMessage = Models.Appraisal.Resources.EvaluationTypeRes.MsgNotAllowedEvaluateSameEmployeesPreviouslyEvaluated;
                    return true;
                }
            }
            // Blocks evaluating an employee who has already evaluated the current employee in
            // these categories and period.
            if (notAllowedEvaluateSameEmployeeWhoEvaluatedYou)
            {
                var chekEvaluatedYou = _employeeEvaluationItemAppService.CheckEmployeeEvaluatedCurrentEmployee(evaluationTypeCode, CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodes, evaluationPeriodCode, employeeId);
                if (chekEvaluatedYou)
                {
                    validEvaluateMessage = Models.Appraisal.Resources.EvaluationTypeRes.MsgNotAllowedEvaluateSameEmployeeWhoEvaluatedYou;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes an add audit entry when there is no old row and an update entry otherwise, on a
        /// background thread so the save response is not held up by logging.
        /// </summary>
        private void LogDataSave(EmployeeEvaluationItemModel oldEntity, EmployeeEvaluationItemModel newEntity)
        {
            // The request, user code and connection strings are read on the request thread, and
            // the background thread uses these captured values.
            var request = HttpContext.Request;
            var currentUserCode = CurrentUser.UserCode;
            var connectionString = ConnectionString;
            var loggingConnectionString = LoggingConnectionString;

            var thread = new Thread(t =>
            {
                var logList = new List<LoggingModel>();
                if (oldEntity == null)
                {
                    logList.Add(new LoggingModel() { NewEntity = newEntity, Remarks = "Inserting Employee Evaluation", RemarksAr = "إضافة تقيم الموظف", AuditType = AuditTypes.Add });
                }
                else
                {
                    var enRemarks = "Updating Employee Evaluation";
                    var arRemarks = "تعديل تقيم الموظف";

                    logList.Add(new LoggingModel() { NewEntity = newEntity, OldEntity = oldEntity, Remarks = enRemarks, RemarksAr = arRemarks, AuditType = AuditTypes.Update });
                }

                LogAsync(request, currentUserCode, SystemMenus.EmployeeEvaluation, logList, connectionString, loggingConnectionString);
            });

            // As a background thread it does not keep the process alive, so a pending log write
            // can be lost when the process stops.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Lists the departments that have employees in the given evaluation type and period. An
        /// empty list is returned when either code is missing or no department is found.
        /// </summary>
        public JsonResult GetDepartmentEvaluated(int? evaluationTypeCode, int? evaluationPeriodCode)
        {

            if (!evaluationTypeCode.HasValue || !evaluationPeriodCode.HasValue)
            {
                var Models = new List<DepartmentModel>();
                return Json(Models, JsonRequestBehavior.AllowGet);
            }

            var departmentLst = _employeeEvaluationAppService.GetDepartmentIdzByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault());
            if (departmentLst.Count > 0)
            {
                List<DepartmentModel> departmentsModelLst = new DepartmentRepository(ConnectionString, CurrentLanguage).GetDepartmentsByCodes(departmentLst, textKind: DropDownTextKinds.Desc);
                return Json(departmentsModelLst, JsonRequestBehavior.AllowGet);
            }
            else
            {
                var Models = new List<DepartmentModel>();
                return Json(Models, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Lists the employees in the type and period that the current employee may evaluate,
        /// optionally narrowed to one department code.
        /// </summary>
        public JsonResult GetEmployeeEvaluated(int? evaluationTypeCode, int? evaluationPeriodCode, string departmentCode)
        {

            if (!evaluationTypeCode.HasValue || !evaluationPeriodCode.HasValue)
            {
                var employeeLst = new List<EmployeeModel>();
                return Json(employeeLst, JsonRequestBehavior.AllowGet);
            }
            var empIds = _employeeEvaluationAppService.GetEmployeeIdzByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault());
            if (empIds.Count > 0)
            {
                var empEmployeeLst = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAllowedEvaluateForEvaluation(empIds, CurrentCountry, CurrentUser.EmployeeCode.GetValueOrDefault());
                // An empty or null department code keeps every department. Any other value must
                // match DepartmentCode exactly.
                if (!string.IsNullOrEmpty(departmentCode))
                {
                    empEmployeeLst = empEmployeeLst.Where(p => p.DepartmentCode == departmentCode).ToList();
                }
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }
            else
            {
                var employeeLst = new List<EmployeeModel>();
                return Json(employeeLst, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Returns the list stored by the last EmployeeEvaluation_Read once, then clears it. With
        /// nothing stored, it builds the list from the given filters.
        /// </summary>
        public JsonResult GetEmployeeEvaluation(List<int> appraisalCategoryCodesList, int? evaluationTypeCode, int? categoryTypeCode, int? evaluationPeriodCode, string departmentCode, int? employeeStatus)
        {
            List<EmployeeModel> empEmployeeLst = new List<EmployeeModel>();
            if (EmployeeEvaluation != null && EmployeeEvaluation.Count > 0)
            {
                empEmployeeLst = EmployeeEvaluation;
                // Clearing the entry means the next call recomputes the list from its filters
                // instead of reusing the earlier grid list.
                EmployeeEvaluation = null;
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }
            else
            {
                empEmployeeLst = GetEmployeeEvaluationList(appraisalCategoryCodesList, evaluationTypeCode, categoryTypeCode, evaluationPeriodCode, departmentCode, employeeStatus);
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Returns the evaluation status of the employee and whether the employee element record is
        /// evaluated. The status is forced to 1 in two cases: when the employee may add opinion
        /// elements, and when the evaluation is closed but BlockEvaluate is set.
        /// </summary>
        public JsonResult GetemployeeEvaluationStatus(PositionsAppraisalElementSrch srch)
        {

            var empEmployee = _employeeEvaluationAppService.GetEmployeeEvaluation(srch);
            var status = empEmployee.Status;
            if (_evaluationTypeEmployeeElementAppService.CheckEmpCanAddOpinionEvaluationElement(srch.EvaluationTypeCode, srch.EvaluationPeriodCode))  //Employee Can Add Opinion Evaluation Element When Manger Sent  
            {
                status = 1;
            }

            var srchElement = new EvaluationTypeEmployeeSearch()
            {
                EmployeeId = srch.EmployeeId,
                EvaluationPeriodCode = srch.EvaluationPeriodCode,
                EvaluationTypeCode = srch.EvaluationTypeCode,
            };

            var evaluationEmployeeElements = _evaluationTypeEmployeeElementAppService.GetEvaluationTypeEmployeeElement(srchElement);
            // When no element record exists, isEvaluated is reported as false.
            var isEvaluated = false;
            if (evaluationEmployeeElements != null)
            {
                isEvaluated = evaluationEmployeeElements.IsEvaluated;
            }
            if (status == (int)EvaluationStatusEnum.Closed && empEmployee.BlockEvaluate)
            {
                status = 1;
            }

            return Json(new { status, isEvaluated }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the comment and training note that the current user saved for this employee in
        /// the matching evaluation categories.
        /// </summary>
        public JsonResult GetEmployeeEvaluationComment(PositionsAppraisalElementSrch srch)
        {
            var employeeEvaluationCatLst = _employeeEvaluationAppService.GetemployeeEvaluationCategory(srch);
            var employeeEvaluationCommenModel = _employeeEvaluationItemAppService.GetEmployeeEvaluationComment(employeeEvaluationCatLst, srch.EmployeeId, CurrentUser.EmployeeCode.GetValueOrDefault());
            return Json(new { Comment = employeeEvaluationCommenModel.Comment, TrainingNote = employeeEvaluationCommenModel.TrainingNote }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the course codes and promotion status that the current user saved for this
        /// employee. Together with the comment, these are the values Save writes per category.
        /// </summary>
        public JsonResult GetEmployeeEvaluationData(PositionsAppraisalElementSrch srch)
        {
            var employeeEvaluationCatLst = _employeeEvaluationAppService.GetemployeeEvaluationCategory(srch);
            var employeeEvaluationCommenCourseLst = _employeeEvaluationItemAppService.GetEmployeeEvaluationCourses(employeeEvaluationCatLst, srch.EmployeeId, CurrentUser.EmployeeCode.GetValueOrDefault());
            var employeeEvaluationPromotion = _employeeEvaluationItemAppService.GetEmployeeEvaluationPromotionStatus(employeeEvaluationCatLst, srch.EmployeeId, CurrentUser.EmployeeCode.GetValueOrDefault());
            return Json(new { CourseCodeLst = employeeEvaluationCommenCourseLst, PromotionStatusCode = employeeEvaluationPromotion }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Computes the planned minimum and maximum number of staff for the current user to
        /// evaluate, and how many the user has already evaluated. The minimum and maximum stay 0
        /// for category types other than supervisor and manager.
        /// </summary>
        public JsonResult GetMinimumStaffEvaluated(int evaluationTypeCode,int categoryTypeCode, int evaluationPeriodCode, List<int> appraisalCategoryCodesList)
        {
            var MinEmployeeEvaluated = (double)0;
            var MaxEmployeeEvaluated = (double)0;
            var evaluationType = _evaluationTypeAppService.GetById(evaluationTypeCode);
            var departmentCode = new EmployeeRepository(ConnectionString, CurrentLanguage).GetDepartmentCodeEmpCode(CurrentUser.EmployeeCode.GetValueOrDefault());
            // A supervisor counts evaluations in the current employee's own department only.
            if (categoryTypeCode == (int)AppraisalEvaluationCategoryTypeEnum.Supervisor)
            {
                List<string> departmentIdz = new List<string>() { departmentCode };
                var allCountEval = _employeeEvaluationAppService.GetEmployeeEvaluationCountForSameDepartment(evaluationTypeCode, evaluationPeriodCode, departmentIdz);
                // When the minimum type is the nominal count, the setup value is treated as a
                // percentage of the department's evaluations, rounded up, plus one. For example,
                // 30 percent of 10 gives 3, so the minimum is 4. Otherwise the setup value is
                // taken as the count itself.
                MinEmployeeEvaluated = evaluationType.EvaluationTypeSetup.MinStaffEvalBySameDepartmentType == (int)StaffEvalTypeEnum.CountEqNominal
                    ? (Math.Ceiling((double)evaluationType.EvaluationTypeSetup.MinPercentageStaffEvalBySameDepartment * allCountEval / 100) + 1.0)
                    : evaluationType.EvaluationTypeSetup.MinPercentageStaffEvalBySameDepartment;
            }
            else if (categoryTypeCode == (int)AppraisalEvaluationCategoryTypeEnum.Manager)
            {
                // A manager counts evaluations across the departments related to the current
                // employee's department.
                List<string> departmentIdz = _departmentRelationship.GetRelatedDepartmentLst(departmentCode);
                var allCountEval = _employeeEvaluationAppService.GetEmployeeEvaluationCountForSameDepartment(
                    evaluationTypeCode,
                    evaluationPeriodCode,
                    departmentIdz
                );
                // Same percentage rule as for supervisors but without the extra one. For example,
                // 30 percent of 10 gives 3.
                MinEmployeeEvaluated = evaluationType.EvaluationTypeSetup.MinStaffEvalByOtherDepartmentType == (int)StaffEvalTypeEnum.CountEqNominal
                    ? (Math.Ceiling((double)evaluationType.EvaluationTypeSetup.MinPercentageStaffEvalByOtherDepartment * allCountEval / 100))
                    : evaluationType.EvaluationTypeSetup.MinPercentageStaffEvalByOtherDepartment;

                // A maximum type of 0 treats the setup value as a percentage rounded up, so 25
                // percent of 10 gives 3. Any other type uses the value as a count.
                MaxEmployeeEvaluated = evaluationType.EvaluationTypeSetup.MaxEvalFromOtherDepartmentType == 0
                    ? Math.Ceiling((double)evaluationType.EvaluationTypeSetup.MaxEvalFromOtherDepartment * allCountEval / 100)
                    : evaluationType.EvaluationTypeSetup.MaxEvalFromOtherDepartment;
            }

            // Counts the employees the current employee has evaluated for these categories in this
            // type and period.
            var empWhomEvaluatedByCurrentEmp = _employeeEvaluationAppService.GetEmployeeIdzEvaluatedByCurrentEmployee(evaluationTypeCode, CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodesList, evaluationPeriodCode);

            return Json(new { staffPlanEvalNumber = MinEmployeeEvaluated, staffPlanNotEvalNumber = MaxEmployeeEvaluated, staffReportEvalNumber = empWhomEvaluatedByCurrentEmp.Count }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists the employees who evaluated the given employee. An empty list is returned when any
        /// of the three codes is missing.
        /// </summary>
        public JsonResult GetWhoEvaluatedEmployee(int? evaluationTypeCode, int? evaluationPeriodCode, int? employeeCode)
        {

            List<EmployeeModel> empEmployeeLst = new List<EmployeeModel>();
            if (!evaluationTypeCode.HasValue || !evaluationPeriodCode.HasValue || !employeeCode.HasValue)
            {
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }

            empEmployeeLst = GetEmployeeEvaluated(evaluationTypeCode, evaluationPeriodCode, employeeCode, empEmployeeLst);
            return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns the list passed in unchanged when nobody has evaluated the employee. Otherwise
        /// it returns the evaluators allowed for the current employee's level.
        /// </summary>
        private List<EmployeeModel> GetEmployeeEvaluated(int? evaluationTypeCode, int? evaluationPeriodCode, int? employeeCode, List<EmployeeModel> employeeModelLst)
        {
            var empIds = _employeeEvaluationAppService.GetWhoEvaluateEmployee(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault(), employeeCode.GetValueOrDefault());
            if (empIds.Count > 0)
            {
                var employeeRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
                byte? employeeLevelcode = null;
                // A user with no employee code passes a null level.
                if (CurrentUser.EmployeeCode.GetValueOrDefault() > 0)
                {
                    employeeLevelcode = employeeRep.GetById(CurrentUser.EmployeeCode.GetValueOrDefault()).LevelCode;
                }
                employeeModelLst = employeeRep.GetAllowedEvaluateByLevelCode(empIds, CurrentCountry, employeeLevelcode);
            }
            return employeeModelLst;
        }
        /// <summary>
        /// Feeds the employee grid. It builds the allowed employee list, stores it for
        /// GetEmployeeEvaluation, then adds a display name in the current language and an image for
        /// each employee.
        /// </summary>
        public async Task<ActionResult> EmployeeEvaluation_Read([DataSourceRequest]DataSourceRequest request, List<int> appraisalCategoryCodesList, int? evaluationTypeCode, int? categoryTypeCode, int? evaluationPeriodCode, string departmentCode, int? employeeStatus)
        {
            var Models = GetEmployeeEvaluationList(appraisalCategoryCodesList, evaluationTypeCode, categoryTypeCode, evaluationPeriodCode, departmentCode, employeeStatus);
            // The list is stored before the names and images are added.
            EmployeeEvaluation = Models;
            // Images are awaited one employee at a time, so response time grows with the number of
            // employees.
            foreach (var model in Models)
            {
                model.UserFullName = CurrentLanguage == Languages.Arabic ? model.Arabic_Name : model.Name;
                model.UserImage = await GetEmployeeImage(model.EmployeeCode);
            }
            return Json(Models.ToDataSourceResult(request), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds the list of employees the current user may evaluate. It applies the
        /// evaluation-type exclusions, finds the active department and section, chooses candidates
        /// by evaluated status, then picks one of four filters based on the user's permissions and
        /// the category type.
        /// </summary>
        public List<EmployeeModel> GetEmployeeEvaluationList(List<int> appraisalCategoryCodesList,int? evaluationTypeCode, int? categoryTypeCode, int? evaluationPeriodCode, string departmentCode, int? employeeStatus)
        {
            // A null category list or a missing type, category type or period gives an empty list.
            // An empty category list still goes on to the lookups.
            if (appraisalCategoryCodesList == null || !evaluationTypeCode.HasValue || !categoryTypeCode.HasValue || !evaluationPeriodCode.HasValue)
            {
               return new List<EmployeeModel>();
            }

            EvaluationTypeModel evaluationTypeModel = _evaluationTypeAppService.GetById(evaluationTypeCode.GetValueOrDefault());
            List<int> excludeEmployeeIdz = new List<int>();

            // The exclusion rules are read only for category types 3, 4 and 5, and type 5 applies
            // neither of them.
            if (categoryTypeCode.GetValueOrDefault() == 5 || categoryTypeCode.GetValueOrDefault() == 4 || categoryTypeCode.GetValueOrDefault() == 3)
            {
                var notAllowedEvaluateSameEmployeesPreviouslyEvaluated = evaluationTypeModel.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeesPreviouslyEvaluated;
                var notAllowedEvaluateSameEmployeeWhoEvaluatedYou = evaluationTypeModel.EvaluationTypeSetup.NotAllowedEvaluateSameEmployeeWhoEvaluatedYou;
                // Excludes employees the current employee already evaluated, and below also those
                // who evaluated the current employee. The two id lists are combined.
                if (notAllowedEvaluateSameEmployeesPreviouslyEvaluated && categoryTypeCode.GetValueOrDefault() != 5)
                {
                    excludeEmployeeIdz = _employeeEvaluationAppService.GetEmployeeIdzEvaluated(evaluationTypeCode.GetValueOrDefault(), CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodesList, evaluationPeriodCode.GetValueOrDefault());

                }
                if (notAllowedEvaluateSameEmployeeWhoEvaluatedYou && categoryTypeCode.GetValueOrDefault() != 5)
                {
                    var excWhoEvaluatedYouLst = _employeeEvaluationItemAppService.GetEmployeeIdzWhoEvaluatedYou(evaluationTypeCode.GetValueOrDefault(), CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodesList, evaluationPeriodCode.GetValueOrDefault());
                    excludeEmployeeIdz.AddRange(excWhoEvaluatedYouLst);

                }
            }


            // Holds the current user's employee code, which the department, section and repository
            // lookups below use.
            int? departmentSrch = CurrentUser.EmployeeCode;
            var activeDepartment = _employeeEvaluationAppService.GetDepartmentByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault(), departmentSrch.GetValueOrDefault());
            var activeSection = _employeeEvaluationAppService.GetSectionByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault(), departmentSrch.GetValueOrDefault());

            //"get employees evaluation of super in department"
            if (string.IsNullOrEmpty(departmentCode))
            {
                // For category types 2 and 3, an empty department filter defaults to the active
                // department of the evaluation type.
                if (categoryTypeCode.GetValueOrDefault() == 2 || categoryTypeCode.GetValueOrDefault() == 3)
                {
                    departmentCode = activeDepartment;
                }
            }

            var employeeRep = new EmployeeRepository(ConnectionString, CurrentLanguage);
            // When the evaluation type gives no active department, the current employee's own
            // department and section are used.
            if (string.IsNullOrEmpty(activeDepartment))
            {
                activeDepartment = employeeRep.GetDepartmentCodeEmpCode(departmentSrch.GetValueOrDefault());
                activeSection = employeeRep.GetSectionCodeEmpCode(departmentSrch.GetValueOrDefault());
            }

            List<string> relatedSectionLst = new List<string>();
            // Category type 4 needs sections related to the active department. With none, nobody
            // can be evaluated and an empty list is returned.
            if (categoryTypeCode.GetValueOrDefault() == 4)
            {
                relatedSectionLst = _departmentRelationship.GetRelatedSectionByDepartment(activeDepartment, departmentCode, activeSection);

                if (relatedSectionLst.Count == 0)
                {
                    return new List<EmployeeModel>();
                }
            }
            var empIdz = new List<int>();
            // A null employeeStatus takes everyone in the type, period and categories. A status of
            // 1 takes those the current employee already evaluated, and any other value takes
            // those not yet evaluated.
            if (!employeeStatus.HasValue)
            {
                 empIdz = _employeeEvaluationAppService.GetEmployeeIdzByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault(), appraisalCategoryCodesList);
            }
            else if (employeeStatus.GetValueOrDefault() == 1)
            {
                empIdz = _employeeEvaluationAppService.GetEmployeeIdzEvaluatedByCurrentEmployee(evaluationTypeCode.GetValueOrDefault(),
                    CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodesList, evaluationPeriodCode.GetValueOrDefault());
            }
            else
            {
                empIdz = _employeeEvaluationAppService.GetEmployeeIdzNotEvaluatedByCurrentEmployee(evaluationTypeCode.GetValueOrDefault(),
                    CurrentUser.EmployeeCode.GetValueOrDefault(), appraisalCategoryCodesList, evaluationPeriodCode.GetValueOrDefault());
            }
            // With no candidates, an empty list is returned without checking permissions.
            if (empIdz.Count > 0)
            {
                if (excludeEmployeeIdz.Count > 0)
                {
                    // Removes excluded ids. For example, candidates {1, 2, 3} minus excluded {2}
                    // leaves {1, 3}.
                    empIdz = empIdz.Where(s => !excludeEmployeeIdz.Contains(s)).ToList();
                }
                var empEmployeeLst = new EmployeeRepository(ConnectionString, CurrentLanguage);
                // Permission is checked twice, once with the last argument false and once with it
                // true. The first check chooses the first two branches and the second chooses the
                // third.
                var currentEmpEvaulationAllowed = _evaluationTypeAppService.EmployeeIsAllowedEvaluate(evaluationTypeCode.GetValueOrDefault(), appraisalCategoryCodesList, CurrentUser.EmployeeCode.GetValueOrDefault(),false);

                var currentMangerEvaulationAllowed = _evaluationTypeAppService.EmployeeIsAllowedEvaluate(evaluationTypeCode.GetValueOrDefault(), appraisalCategoryCodesList, CurrentUser.EmployeeCode.GetValueOrDefault(), true);
                // Branch order matters, because an allowed user with category type 5 gets the
                // department managers list before the general allowed list is considered.
                if (currentEmpEvaulationAllowed && categoryTypeCode.GetValueOrDefault() ==5 )
                {
                    return empEmployeeLst.GetDepartmentMangerForEvaluation(empIdz, departmentSrch.GetValueOrDefault(), CurrentCountry);
                }
                else if (currentEmpEvaulationAllowed)
                {
                    return empEmployeeLst.GetAllowedEvaluateForEvaluation(empIdz, CurrentCountry, departmentSrch.GetValueOrDefault());
                }
                else if (currentMangerEvaulationAllowed && categoryTypeCode.GetValueOrDefault() == 1)
                {
                    // Restricts candidates to the employees in the current employee's supervisor
                    // privilege list.
                    var privilegeEmployeeLst = _employeePrivilegeAppService.GetSupervisorPrivilegEmployeeLst(departmentSrch.GetValueOrDefault());
                    empIdz = empIdz.Where(s => privilegeEmployeeLst.Contains(s)).ToList();
                    return empEmployeeLst.GetAllowedEvaluateForEvaluation(empIdz, CurrentCountry, departmentSrch.GetValueOrDefault());

                }
                else
                {
                    // With no evaluation permission, targets come from the category type, related
                    // sections and active department or section.
                    var Models =
                   empEmployeeLst.GetTargetEmployeeForEvaluation(
                       empIdz,
                       categoryTypeCode.GetValueOrDefault(),
                       departmentSrch.GetValueOrDefault(),
                       relatedSectionLst,
                       CurrentCountry,
                       activeDepartment,
                       activeSection);

                    // The department filter is applied here except for category type 2, which
                    // already defaults its department to the active one.
                    if (!string.IsNullOrEmpty(departmentCode) && categoryTypeCode.GetValueOrDefault() != 2)
                    {
                        Models = Models.Where(p => p.DepartmentCode == departmentCode).ToList();
                    }
                    return Models;
                }
            }
            else
            {
                var emptyEmployeeLst = new List<EmployeeModel>();
                return emptyEmployeeLst;
            }
        }

        /// <summary>
        /// Lists the employees in an evaluation type and period, optionally in one department,
        /// without the current user's evaluator restrictions. An empty list is returned when either
        /// code is missing.
        /// </summary>
        public JsonResult GetEmployeeInEvaluation(int? evaluationTypeCode, int? evaluationPeriodCode, string departmentCode)
        {
            List<EmployeeModel> empEmployeeLst = new List<EmployeeModel>();
            if (!evaluationPeriodCode.HasValue || !evaluationTypeCode.HasValue)
            {
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }

            empEmployeeLst = GetEmployeeForEvaluation(evaluationTypeCode, evaluationPeriodCode, departmentCode);
            return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Fetches the employee ids for the type and period, then the employee records allowed for
        /// them, filtered by department code when one is given.
        /// </summary>
        private List<EmployeeModel> GetEmployeeForEvaluation(int? evaluationTypeCode, int? evaluationPeriodCode, string departmentCode, int? employeeCode = null)
        {
            var response = new List<EmployeeModel>();
            var empIdz = _employeeEvaluationAppService.GetEmployeeIdzByEvaluationType(evaluationTypeCode.GetValueOrDefault(), evaluationPeriodCode.GetValueOrDefault());
            if (empIdz.Count == 0)
            {
                return response;
            }
            // The employeeCode argument is passed through, and the next argument is null.
            response = new EmployeeRepository(ConnectionString, CurrentLanguage).GetAllowedEvaluateByLevelCode(empIdz, CurrentCountry, employeeCode, null, departmentCode);
            return response;
        }

        /// <summary>
        /// Counts, for each open evaluation period, the employees the current employee still has to
        /// evaluate with category type 1. A type is listed only when that count is above zero.
        /// </summary>
        public JsonResult GetEvaluationNotifications()
        {
            var periods = _evaluationTypeAppService.GetOpenEvaluationPeriod(CurrentLanguage);
            var currentEmployeeCode = CurrentUser.EmployeeCode.GetValueOrDefault();
            var response = new EvaluationNotificationModel();
            foreach (var period in periods)
            {
                // Uses the categories of this evaluation type that apply to the current employee
                // under category type 1.
                var empAppraisalCategoryCheck =
                   _evaluationTypeAppService.GetCategoryByEvaluationType(period.EvaluationTypeCode.GetValueOrDefault(), CurrentLanguage, 1, currentEmployeeCode).Select(x => x.AppraisalCategoryCode).ToList();
                // A status of 2 takes the not-yet-evaluated branch of GetEmployeeEvaluationList,
                // with no department filter.
                var count = GetEmployeeEvaluationList(empAppraisalCategoryCheck, period.EvaluationTypeCode, 1, period.EvaluationPeriodCode, null, 2);
                if (count.Count > 0)
                {
                    response.EvaluationTypesList.Add(new EvaluationTypeNotificationModel
                    {
                        EvaluationTypeCode = period.EvaluationTypeCode.GetValueOrDefault(),
                        EvaluationTypeName = period.EvaluationTypeName,
                        EmployeeEvaluationCount = count.Count
                    });
                }
            }
            return Json(response, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Same list as GetEmployeeInEvaluation, narrowed to the current user's employees and the
        /// user's own record.
        /// </summary>
        public JsonResult GetEmployeeInEvaluationByPrivilage(int? evaluationTypeCode, int? evaluationPeriodCode, string departmentCode)
        {
            List<EmployeeModel> empEmployeeLst = new List<EmployeeModel>();
            if (!evaluationPeriodCode.HasValue || !evaluationTypeCode.HasValue)
            {
                return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
            }

            empEmployeeLst = GetEmployeeForEvaluation(evaluationTypeCode, evaluationPeriodCode, departmentCode);
            // Keeps employees in CurrentUser.UserEmployees together with the user's own employee
            // record.
            empEmployeeLst = empEmployeeLst.Where(x => CurrentUser.UserEmployees.Contains(x.EmployeeCode) || CurrentUser.EmployeeCode == x.EmployeeCode).ToList();
            return Json(empEmployeeLst, JsonRequestBehavior.AllowGet);
        }
        #endregion
    }
}
