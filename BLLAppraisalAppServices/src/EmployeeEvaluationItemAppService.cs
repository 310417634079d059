/*
 * Application service that turns employee evaluation items, item comments, course selections and
 * promotion statuses into view models and back, using AutoMapper for most conversions. Reads go
 * straight to the injected repositories. Writes go through the evaluation item domain service and
 * are then persisted by one Commit on the appraisal unit of work. Every write method follows the
 * same order: map the model, hand the entity to the domain service, then commit and return the
 * commit's result. Several lookups run an Any check first and return an empty list, empty model or
 * null when nothing matches.
 */
using System;
using AutoMapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using Domain.Appraisal.Services;
using Models.Base;
using Models.Appraisal;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Application.Services;
using DALTATOArchitectureBase.ExtensionMethods;

namespace BLL.Appraisal.AppServices
{
    public class EmployeeEvaluationItemAppService : IEmployeeEvaluationItemAppService
    {
        /// <summary>
        /// Unit of work shared by every write method; domain service calls only stage changes, and
        /// each write ends by calling Commit here.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IEmployeeEvaluationItemDomainService _employeeEvaluationItemService;
        private readonly IRepository<EmployeeEvaluationItem> _employeeEvaluationItemRepository;
        private readonly IRepository<EvaluationItemComment> _evaluationItemCommentRepository;
        private readonly IRepository<EvaluationItemCourse> _evaluationItemCourseRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<EvaluationItemPromotionStatus> _evaluationItemPromotionStatusRepository;

        /// <summary>
        /// Stores injected collaborators only; no queries or work happen at construction time.
        /// </summary>
        public EmployeeEvaluationItemAppService(IAppraisalUoW appraisalUoW,
            IEmployeeEvaluationItemDomainService employeeEvaluationItemService, IRepository<EmployeeEvaluationItem> employeeEvaluationItemRepository,
            IRepository<EvaluationItemComment> evaluationItemCommentRepository,
            IRepository<EvaluationItemCourse> evaluationItemCourseRepository, IRepository<EvaluationItemPromotionStatus> evaluationItemPromotionStatusRepository, IRepository<Employee> employeeRepository)
        {
            _appraisalUoW = appraisalUoW;
            _employeeEvaluationItemService = employeeEvaluationItemService;
            _employeeEvaluationItemRepository = employeeEvaluationItemRepository;
            _evaluationItemCommentRepository = evaluationItemCommentRepository;
            _evaluationItemCourseRepository = evaluationItemCourseRepository;
            _evaluationItemPromotionStatusRepository = evaluationItemPromotionStatusRepository;
            _employeeRepository = employeeRepository;
        }
        public EmployeeEvaluationItemModel GetById(int id)
        {
            // Maps whatever the repository returns for the id, with no existence check here.
            return Mapper.Map<EmployeeEvaluationItem, EmployeeEvaluationItemModel>(_employeeEvaluationItemRepository.GetById(id));
        }

        public IList<EmployeeEvaluationItemModel> GetAll()
        {
            // ToList materializes the repository query before AutoMapper converts the list.
            return Mapper.Map<IList<EmployeeEvaluationItem>, IList<EmployeeEvaluationItemModel>>(
                _employeeEvaluationItemRepository.GetAll().ToList());
        }

        /// <summary>
        /// Chooses Add or Edit from the model's code, commits, and writes the entity's code back
        /// into the caller's model.
        /// </summary>
        public int Save(EmployeeEvaluationItemModel model)
        {
            var itemData = Mapper.Map<EmployeeEvaluationItemModel, EmployeeEvaluationItem>(model);
            // A null code or one of zero or less means a new item. For example, code 0 goes to Add
            // and code 7 goes to Edit.
            if (model.EmployeeEvaluationItemCode != null && (model.EmployeeEvaluationItemCode > 0))
            {
                _employeeEvaluationItemService.Edit(itemData);
            }
            else
            {
                _employeeEvaluationItemService.Add(itemData);
            }
            var result = _appraisalUoW.Commit();
            // Runs after Commit, so the model receives the code the entity holds once the commit
            // has completed.
            model.EmployeeEvaluationItemCode = itemData.EmployeeEvaluationItemCode;
            return result;
        }
        /// <summary>
        /// Unlike SaveComment, this routes the mapped comment to the domain service's EditComment
        /// before committing.
        /// </summary>
        public int UpdateComment(EvaluationItemCommentModel model)
        {
            var itemData = Mapper.Map<EvaluationItemCommentModel, EvaluationItemComment>(model);
            _employeeEvaluationItemService.EditComment(itemData);
            return _appraisalUoW.Commit();
        }
        public int SaveComment(EvaluationItemCommentModel model)
        {
            var itemData = Mapper.Map<EvaluationItemCommentModel, EvaluationItemComment>(model);
            _employeeEvaluationItemService.SaveComment(itemData);
            return _appraisalUoW.Commit();
        }
        public int SavePromotionStatus(EvaluationItemPromotionStatusModel model)
        {
            var itemData = Mapper.Map<EvaluationItemPromotionStatusModel, EvaluationItemPromotionStatus>(model);
            _employeeEvaluationItemService.SavePromotionStatus(itemData);
            return _appraisalUoW.Commit();
        }
        /// <summary>
        /// Stages one course entity per code in courseList and commits them all together. The
        /// shared model's CourseCode is overwritten on each pass and keeps the last value
        /// afterward.
        /// </summary>
        public int SaveCourse(EvaluationItemCourseModel model, List<int> courseList)
        {
            if (courseList != null && courseList.Count > 0)
            {
                foreach (var course in courseList)
                {
                    // The model is mutated before each map, so every mapped entity carries a
                    // different course. For example, [3, 5] stages entities with course codes 3
                    // and 5, then commits once.
                    model.CourseCode = course;
                    var itemData = Mapper.Map<EvaluationItemCourseModel, EvaluationItemCourse>(model);
                    _employeeEvaluationItemService.SaveCourse(itemData);
                }
            }
            else
            {
                // A null or empty courseList still stages exactly one record, with course code -1.
                model.CourseCode = -1;
                var itemData = Mapper.Map<EvaluationItemCourseModel, EvaluationItemCourse>(model);
                _employeeEvaluationItemService.SaveCourse(itemData);
            }
            return _appraisalUoW.Commit();
        }
        /// <summary>
        /// Returns non-empty comments in the given categories, optionally limited by employee and
        /// department, each with the employee's display name added.
        /// </summary>
        public List<EvaluationItemCommentModel> GetEmployeeEvaluationCommentLst(List<int> employeeEvaluationCategoryCodes,
            int? srchEmployeeId, string departmentCode, Languages languageId)
        {
            var objEmployeeComment = new List<EvaluationItemCommentModel>();
            // Runs the filter once with Any so that, when nothing matches, the method returns the
            // empty list without building the join.
            if (
                _evaluationItemCommentRepository.GetAll()
                    .Where(p => employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode) && !string.IsNullOrEmpty(p.Comment))
                    .WhereIf(srchEmployeeId.HasValue, p => p.EmployeeCode == srchEmployeeId).Any())
            {
                // Employee query that the comment query joins against, optionally narrowed to one
                // department.
                var qryEmployee = _employeeRepository.GetAll().WhereIf(!string.IsNullOrEmpty(departmentCode), p => p.DepartmentCode == departmentCode);
                // Inner join on EmployeeCode, so comments whose employee is not in qryEmployee
                // (for example, outside the requested department) are dropped. The name is
                // Arabic_Name when languageId cast to int is 1, otherwise Name.
                objEmployeeComment =
                    _evaluationItemCommentRepository.GetAll()
                     .Where(p => employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode) && !string.IsNullOrEmpty(p.Comment))
                     .WhereIf(srchEmployeeId.HasValue, p => p.EmployeeCode == srchEmployeeId).Join(qryEmployee, itemComment => itemComment.EmployeeCode, employee => employee.EmployeeCode, (itemComment, employee) => new EvaluationItemCommentModel
                         {
                             EvaluationItemCommentCode = itemComment.EvaluationItemCommentCode,
                             EmployeeEvaluationCategoryCode = itemComment.EmployeeEvaluationCategoryCode,
                             EvaluatedByEmpCode = itemComment.EvaluatedByEmpCode,
                             EmployeeCode = itemComment.EmployeeCode,
                             Comment = itemComment.Comment,
                             TrainingNote = itemComment.TrainingNote,
                             EmployeeName = (int)languageId == 1 ? employee.Arabic_Name : employee.Name
                         }).ToList();
            }
            return objEmployeeComment;
        }
        /// <summary>
        /// Same idea restricted to one employee and to comments flagged IsShowForEmployee; null or
        /// empty comments are excluded.
        /// </summary>
        public List<EvaluationItemCommentModel> GetEmployeeShowCommentLst(List<int> employeeEvaluationCategoryCodes,
            int srchEmployeeId)
        {
            var objEmployeeComment = new List<EvaluationItemCommentModel>();
            if (
                _evaluationItemCommentRepository.Any(
                    p =>
                        employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId
                        && !string.IsNullOrEmpty(p.Comment) && p.IsShowForEmployee))
            {
                // Repeats the Any predicate exactly, so both queries must be changed together.
                objEmployeeComment = Mapper.Map<List<EvaluationItemComment>, List<EvaluationItemCommentModel>>(
                     _evaluationItemCommentRepository.GetAll().Where(
                         p => employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId && !string.IsNullOrEmpty(p.Comment) && p.IsShowForEmployee).ToList());
            }
            return objEmployeeComment;
        }
        /// <summary>
        /// Looks up the comment one evaluator left for one employee in the given categories.
        /// </summary>
        public EvaluationItemCommentModel GetEmployeeEvaluationComment(List<int> employeeEvaluationCategoryCode, int srchEmployeeId,
            int evaluatedByEmpCode)
        {
            // Starts as a new empty model, so callers get an empty model rather than null when no
            // comment exists.
            EvaluationItemCommentModel objEmployeeComment = new EvaluationItemCommentModel();
            if (_evaluationItemCommentRepository.Any(p =>
                    p.EvaluatedByEmpCode == evaluatedByEmpCode && employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId))
            {
                // FirstOrDefault takes the first match if several comments share evaluator,
                // employee and category.
                objEmployeeComment = Mapper.Map<EvaluationItemComment, EvaluationItemCommentModel>(_evaluationItemCommentRepository.FirstOrDefault(
                     p =>
                         p.EvaluatedByEmpCode == evaluatedByEmpCode &&
                         employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId));
            }
            return objEmployeeComment;
        }
        public EvaluationItemCommentModel GetEvaluationCommentByCode(int evaluationItemCommentCode)
        {
            // Expects exactly one comment with this code, via the repository's Single.
            return Mapper.Map<EvaluationItemComment, EvaluationItemCommentModel>(_evaluationItemCommentRepository.Single(p =>
                     p.EvaluationItemCommentCode == evaluationItemCommentCode));
        }
        /// <summary>
        /// Returns the course codes one evaluator chose for one employee across the given
        /// categories, or an empty list when none exist.
        /// </summary>
        public List<int> GetEmployeeEvaluationCourses(List<int> employeeEvaluationCategoryCode, int srchEmployeeId, int evaluatedByEmpCode)
        {
            List<int> objCourseList = new List<int>();
            if (_evaluationItemCourseRepository.Any(p =>
                    p.EvaluatedByEmpCode == evaluatedByEmpCode && employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId))
            {
                objCourseList = _evaluationItemCourseRepository.GetAll().Where(p =>
                         p.EvaluatedByEmpCode == evaluatedByEmpCode &&
                         employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId).Select(p => p.CourseCode).ToList();
            }
            return objCourseList;
        }
        /// <summary>
        /// Returns null when no promotion status row matches; otherwise returns the
        /// PromotionStatusCode of the first matching row.
        /// </summary>
        public int? GetEmployeeEvaluationPromotionStatus(List<int> employeeEvaluationCategoryCode, int srchEmployeeId, int evaluatedByEmpCode)
        {
            int? sttCode = null;
            if (_evaluationItemPromotionStatusRepository.Any(p =>
                    p.EvaluatedByEmpCode == evaluatedByEmpCode && employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId))
            {
                sttCode = _evaluationItemPromotionStatusRepository.GetAll().Where(p =>
                         p.EvaluatedByEmpCode == evaluatedByEmpCode &&
                         employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode) && p.EmployeeCode == srchEmployeeId).Select(p => p.PromotionStatusCode).FirstOrDefault();
            }
            return sttCode;
        }
        public int Remove(int id)
        {
            // Removal is delegated to the domain service and only persisted by the Commit that
            // follows.
            _employeeEvaluationItemService.Remove(id);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Despite the parameter name, employeeCode is compared with EvaluatedByEmpCode, so this
        /// returns the items that employee evaluated.
        /// </summary>
        public List<EmployeeEvaluationItemModel> GetEmployeeEvaluationItem(List<int> employeeEvaluationCategoryCode, int employeeCode)
        {
            return
                Mapper.Map<List<EmployeeEvaluationItem>, List<EmployeeEvaluationItemModel>>(
                    _employeeEvaluationItemRepository.GetAll()
                        .Where(p => p.EvaluatedByEmpCode == employeeCode && employeeEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode)).ToList());
        }

        /// <summary>
        /// Walks item to category to evaluation and keeps items in the current employee's
        /// evaluation for the given type, period and appraisal categories. It yields one
        /// EvaluatedByEmpCode per item with no Distinct, so an evaluator with three items appears
        /// three times.
        /// </summary>
        public List<int> GetEmployeeIdzWhoEvaluatedYou(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode)
        {
            return
                _employeeEvaluationItemRepository.GetAll()
                       .Where(p => p.EmployeeEvaluationCategory.EmployeeEvaluations.EvaluationTypeCode == evaluationTypeCode && p.EmployeeEvaluationCategory.EmployeeEvaluations.EvaluationPeriodCode == evaluationPeriodCode && p.EmployeeEvaluationCategory.EmployeeEvaluations.EmployeeCode == currentEmployeeCode)
                       .Where(p => appraisalCategoryCodes.Contains(p.EmployeeEvaluationCategory.AppraisalCategoryCode)).Select(p => p.EvaluatedByEmpCode).ToList();
        }

        /// <summary>
        /// Applies the same filters as GetEmployeeIdzWhoEvaluatedYou plus EvaluatedByEmpCode equal
        /// to employeeId. The result is true when at least one such item exists in the listed
        /// appraisal categories.
        /// </summary>
        public bool CheckEmployeeEvaluatedCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode, int employeeId)
        {
            return
                _employeeEvaluationItemRepository.GetAll()
                       .Where(p => p.EmployeeEvaluationCategory.EmployeeEvaluations.EvaluationTypeCode == evaluationTypeCode && p.EvaluatedByEmpCode == employeeId && p.EmployeeEvaluationCategory.EmployeeEvaluations.EvaluationPeriodCode == evaluationPeriodCode && p.EmployeeEvaluationCategory.EmployeeEvaluations.EmployeeCode == currentEmployeeCode)
                       .Any(p => appraisalCategoryCodes.Contains(p.EmployeeEvaluationCategory.AppraisalCategoryCode));
        }
    }

}
