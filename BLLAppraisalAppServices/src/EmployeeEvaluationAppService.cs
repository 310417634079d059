/*
 * Reads, saves and scores employee evaluations for an evaluation type and period, and returns
 * mapped models or plain lists of codes. Reads go straight to the injected repositories as LINQ
 * queries. Writes go through the domain service, and each public write method ends with the unit
 * of work's Commit. Status updates run in a fixed order: first the per-category percentages are
 * recalculated and queued as category edits, then the evaluation itself is edited, and one Commit
 * follows all of these edits. Most lookups first resolve an employee's evaluation code from type,
 * period and employee, then filter categories or items by that code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Models.Base;
using DALTATOArchitectureBase.Domain.Repositories;
using AutoMapper;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.Common;
using BLL.Base;
using Domain.Appraisal;
using Domain.Appraisal.Services;
using Domain.Appraisal.DomainModels;
using Models.Appraisal;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Application service over EmployeeEvaluation records and their categories, items, appraisal
    /// elements and item comments. It holds no state of its own beyond the injected dependencies.
    /// </summary>
    public class EmployeeEvaluationAppService : IEmployeeEvaluationAppService
    {
        /// <summary>
        /// Unit of work whose Commit ends every public write method; its return value is passed
        /// back to callers of Save, Remove, RemoveRange and UpdateEmployeeEvaluationStatus.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        /// <summary>
        /// Domain service that receives every Add, Edit, Remove and EditEvaluationCategory call;
        /// the repositories below are only queried in this class.
        /// </summary>
        private readonly IEmployeeEvaluationDomainService _employeeEvaluationService;
        /// <summary>
        /// Main source for evaluations, filtered in almost every method by EvaluationTypeCode and
        /// EvaluationPeriodCode.
        /// </summary>
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        /// <summary>
        /// Categories belong to an evaluation through EmployeeEvaluationCode and carry
        /// TargetPercentage, ActualPercentage and the KPI and competency weights.
        /// </summary>
        private readonly IRepository<EmployeeEvaluationCategory> _employeeEvaluationCategoryRepository;
        /// <summary>
        /// Joined on EmployeeCode in GetEmployeeEvaluationStatusLst to add the employee's name and
        /// to filter by location.
        /// </summary>
        private readonly IRepository<Employee> _employeeRepository;
        /// <summary>
        /// Item rows carry ActualValue, TargetValue, ElementWeight and the evaluator's
        /// EvaluatedByEmpCode; they are queried directly when KPI and competency totals are summed.
        /// </summary>
        private readonly IRepository<EmployeeEvaluationItem> _employeeEvaluationItem;
        /// <summary>
        /// Appraisal elements are read only to split a category's elements into KPI and competency
        /// by ElementTypeCode.
        /// </summary>
        private readonly IRepository<AppraisalElement> _appraisalElement;

        /// <summary>
        /// Item comments are only counted, per category and employee, for the CommentCount shown in
        /// category lists.
        /// </summary>
        private readonly IRepository<EvaluationItemComment> _evaluationItemCommentRepository;

        public EmployeeEvaluationAppService(IAppraisalUoW appraisalUoW,
            IEmployeeEvaluationDomainService employeeEvaluationService,
            IRepository<EmployeeEvaluation> employeeEvaluationRepository,
            IRepository<EmployeeEvaluationCategory> employeeEvaluationCategoryRepository,
             IRepository<EmployeeEvaluationItem> employeeEvaluationItem,
             IRepository<AppraisalElement> appraisalElement,
             IRepository<EvaluationItemComment> evaluationItemCommentRepository,
             IRepository<Employee> employeeRepository)

        {
            // The constructor stores each dependency without checks, so a null argument shows up
            // only when a method uses it.
            _appraisalUoW = appraisalUoW;
            _employeeEvaluationService = employeeEvaluationService;
            _employeeEvaluationRepository = employeeEvaluationRepository;
            _employeeEvaluationCategoryRepository = employeeEvaluationCategoryRepository;
            _employeeRepository = employeeRepository;
            _employeeEvaluationItem = employeeEvaluationItem;
            _appraisalElement = appraisalElement;
            _evaluationItemCommentRepository = evaluationItemCommentRepository;

        }



        /// <summary>
        /// Matches each evaluation's EmployeeEvaluationCode against the nullable codes in idz;
        /// codes with no evaluation are ignored, and an empty list gives an empty result.
        /// </summary>
        public List<EmployeeEvaluationModel> GetByIdz(List<int?> idz)
        {
            return Mapper.Map<List<EmployeeEvaluation>, List<EmployeeEvaluationModel>>(_employeeEvaluationRepository.GetAll().Where(x => idz.Contains(x.EmployeeEvaluationCode)).ToList());
        }


        /// <summary>
        /// Loads one evaluation by key and maps it to its model.
        /// </summary>
        public EmployeeEvaluationModel GetById(int id)
        {
            var entity = _employeeEvaluationRepository.GetById(id);
            var model = Mapper.Map<EmployeeEvaluation, EmployeeEvaluationModel>(entity);
            return model;
        }

        /// <summary>
        /// Loads every evaluation and maps them to models.
        /// </summary>
        public IList<EmployeeEvaluationModel> GetAll()
        {
            return Mapper.Map<IList<EmployeeEvaluation>, IList<EmployeeEvaluationModel>>(_employeeEvaluationRepository.GetAll().ToList());
        }


        /// <summary>
        /// The model's EmployeeEvaluationCode chooses the path: a value means Edit of an existing
        /// evaluation, null means Add of a new one.
        /// </summary>
        public int Save(EmployeeEvaluationModel model)
        {
            var entity = Mapper.Map<EmployeeEvaluationModel, EmployeeEvaluation>(model);
            if (model.EmployeeEvaluationCode != null)
                _employeeEvaluationService.Edit(entity);
            else
                _employeeEvaluationService.Add(entity);
            // Commit runs before the key is copied back, so a code assigned on insert is on the
            // entity by the time the next line reads it.
            int res = _appraisalUoW.Commit();
            // Writing the entity's code back into the caller's model lets the caller use the key
            // of a newly added evaluation.
            model.EmployeeEvaluationCode = entity.EmployeeEvaluationCode;
            return res;
        }

        /// <summary>
        /// Removal goes through the domain service and is committed at once; the result is whatever
        /// Commit returns.
        /// </summary>
        public int Remove(int id)
        {
            _employeeEvaluationService.Remove(id);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// All codes in idz are removed in one domain call and saved by a single Commit.
        /// </summary>
        public int RemoveRange(List<int> idz)
        {
            _employeeEvaluationService.RemoveRange(idz);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Returns one department code per matching evaluation, so a department with several
        /// evaluated employees appears several times.
        /// </summary>
        public List<string> GetDepartmentIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode)
        {
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                .Select(p => p.DepartmentCode).ToList();
        }

        /// <summary>
        /// Resolves the employee's evaluation, then its categories, then the evaluators recorded on
        /// their items; the result lists EvaluatedByEmpCode once per item, so repeats are kept.
        /// </summary>
        public List<int> GetWhoEvaluateEmployee(int evaluationTypeCode, int evaluationPeriodCode, int employeeCode)
        {
            // FirstOrDefault yields 0 when the employee has no evaluation in this type and period,
            // and the category query below then looks up evaluation code 0.
            var employeeEvaluationCode = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode
                && p.EmployeeCode == employeeCode)
                .Select(p => p.EmployeeEvaluationCode).FirstOrDefault();
            var EmployeeEvaluationCategoryCodes = _employeeEvaluationCategoryRepository.GetAll()
                .Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode)
                .Select(p => p.EmployeeEvaluationCategoryCode).ToList();
            return _employeeEvaluationItem.GetAll().Where(p => EmployeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode)).Select(p => p.EvaluatedByEmpCode).ToList();

        }

        /// <summary>
        /// Returns employees with an evaluation of this type and period, leaving out those whose
        /// NotEvaluated flag is set.
        /// </summary>
        public List<int> GetEmployeeIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode)
        {
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode
               && p.NotEvaluated == false).Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Gets the evaluation category list.
        /// </summary>
        /// <param name="evaluationTypeCode">Type of the evaluation code.</param>
        /// <param name="evaluationPeriodCode">The evaluation period code.</param>
        /// <param name="departmentCode">The department code.</param>
        /// <param name="SectionCode">The Section code.</param>
        /// <param name="empPositionList">The emp position list.</param>
        /// <returns></returns>
        public List<EmployeeEvaluationCategoryModel> GetEvaluationCategoryList(int evaluationTypeCode, int evaluationPeriodCode, string departmentCode, string SectionCode, List<int> empPositionList)
        {
            // Department must match exactly, while an empty SectionCode or an empty
            // empPositionList turns that filter off; empPositionList is compared with
            // EmployeeCode, so it holds employee codes.
            var employeeEvaluationCodes = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode && p.DepartmentCode == departmentCode
                        && (string.IsNullOrEmpty(SectionCode) || p.SectionCode == SectionCode) && (empPositionList.Count == 0 || empPositionList.Contains(p.EmployeeCode)))
                .Select(p => p.EmployeeEvaluationCode).ToList();

            // The codes from the first query feed a Contains filter in the second, so only
            // categories of the matching evaluations are mapped.
            var val = _employeeEvaluationCategoryRepository.GetAll().Where(x => employeeEvaluationCodes.Contains(x.EmployeeEvaluationCode)).ToList();
            return Mapper.Map<List<EmployeeEvaluationCategory>, List<EmployeeEvaluationCategoryModel>>(val);
        }


        public List<EmployeeEvaluationModel> GetEmployeeEvaluationList(int evaluationTypeCode, int evaluationPeriodCode, string departmentCode,
            string SectionCode, List<int> empPositionList, string divisionCode = "")
        {

            // Only type and period are required; each of department, section, division and the
            // employee list is skipped when it is empty, and categories are included so the mapped
            // models can carry them.
            return Mapper.Map<List<EmployeeEvaluation>, List<EmployeeEvaluationModel>>(_employeeEvaluationRepository.GetAllIncluding(x=>x.EmployeeEvaluationCategories)                
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                .Where(p => string.IsNullOrEmpty(departmentCode) || p.DepartmentCode == departmentCode)
                .Where(p => string.IsNullOrEmpty(SectionCode) || p.SectionCode == SectionCode)
                .Where(p => string.IsNullOrEmpty(divisionCode) || p.DivisionCode == divisionCode)
                .Where(p => empPositionList.Count == 0 || empPositionList.Contains(p.EmployeeCode)).ToList());
        }

        /// <summary>Get all Employee Ids who evaluated in this type .</summary>
        /// <param name="evaluationTypeCode">Type of the evaluation code.</param>
        /// <param name="evaluationPeriodCode">The evaluation period code.</param>
        /// <param name="appraisalCategoryCodes">The appraisal category codes.</param>
        /// <returns></returns>
        public List<int> GetEmployeeIdzByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode,
            List<int> appraisalCategoryCodes)
        {
            // Keeps evaluations that have at least one category whose AppraisalCategoryCode is in
            // the list, so an empty list returns nothing; unlike the overload above, NotEvaluated
            // is not checked.
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode).Where(p => p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode)))
                .Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Gets all Employee Ids that the current employee present  evaluated for them .
        /// </summary>
        /// <param name="evaluationTypeCode">Type of the evaluation code.</param>
        /// <param name="currentEmployeeCode">The current employee code.</param>
        /// <param name="appraisalCategoryCode">The appraisal category code.</param>
        /// <param name="evaluationPeriodCode">The evaluation period code.</param>
        /// <returns></returns>
        public List<int> GetEmployeeIdzEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, int appraisalCategoryCode, int evaluationPeriodCode)
        {
            // Only the first category with the given AppraisalCategoryCode is searched for an item
            // written by currentEmployeeCode; the Any in front ensures that category exists before
            // it is dereferenced.
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                .Where(p => p.EmployeeEvaluationCategories.Any(x => x.AppraisalCategoryCode == appraisalCategoryCode) && p.EmployeeEvaluationCategories.FirstOrDefault(x => x.AppraisalCategoryCode == appraisalCategoryCode).EmployeeEvaluationItems.Any(k => k.EvaluatedByEmpCode == currentEmployeeCode))
                .Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Gets all Employee Ids that the current employee present  evaluated for them .
        /// </summary>
        /// <param name="evaluationTypeCode">Type of the evaluation code.</param>
        /// <param name="currentEmployeeCode">The current employee code.</param>
        /// <param name="appraisalCategoryCodes">The appraisal category codes.</param>
        /// <param name="evaluationPeriodCode">The evaluation period code.</param>
        /// <returns></returns>
        public List<int> GetEmployeeIdzEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode)
        {
            // Unlike the single-code overload, any category in the list counts when one of its
            // items was written by currentEmployeeCode.
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                .Where(p => p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode) && x.EmployeeEvaluationItems.Any() && x.EmployeeEvaluationItems.Any(k => k.EvaluatedByEmpCode == currentEmployeeCode)))
                .Select(p => p.EmployeeCode).ToList();
        }


        public List<int> GetEmployeeIdzNotEvaluatedByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode)
        {
            // An employee is returned when the evaluation has at least one listed category and
            // none of those listed categories holds any item yet, whoever the evaluator is.
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                .Where(p => p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode)) && !p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode) && x.EmployeeEvaluationItems.Any()))
                .Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Returns 0 when no evaluation exists for this type, period and employee, so callers must
        /// treat 0 as "not found".
        /// </summary>
        public int GetEmployeeEvaluationCode(int evaluationTypeCode, int evaluationPeriodCode, int employeeCode)
        {
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EmployeeCode == employeeCode && p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.EmployeeEvaluationCode).FirstOrDefault();
        }

        /// <summary>
        /// Returns the department code of the employee's evaluation, or null when there is none.
        /// </summary>
        public string GetDepartmentByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int employeeCOde)
        {
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EmployeeCode == employeeCOde && p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.DepartmentCode).FirstOrDefault();
        }
        /// <summary>
        /// Same lookup as the department version but returns SectionCode, null when none.
        /// </summary>
        public string GetSectionByEvaluationType(int evaluationTypeCode, int evaluationPeriodCode, int employeeCOde)
        {
            return _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EmployeeCode == employeeCOde && p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.SectionCode).FirstOrDefault();
        }


        /// <summary>
        /// Looks at evaluations of this type in every period except evaluationPeriodCode, and
        /// within each only at the first category with the given code.
        /// </summary>
        public List<int> GetEmployeeIdzEvaluated(int evaluationTypeCode, int currentEmployeeCode,
            int appraisalCategoryCode, int evaluationPeriodCode)
        {
            return _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode != evaluationPeriodCode)
                .Where(p => p.EmployeeEvaluationCategories.Any(x => x.AppraisalCategoryCode == appraisalCategoryCode) && p.EmployeeEvaluationCategories.FirstOrDefault(x => x.AppraisalCategoryCode == appraisalCategoryCode).EmployeeEvaluationItems.Any(k => k.EvaluatedByEmpCode == currentEmployeeCode))
                .Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// Across periods other than evaluationPeriodCode, the category-code check and the
        /// evaluator check are made on the evaluation as a whole, so the matching item may sit in a
        /// category outside appraisalCategoryCodes.
        /// </summary>
        public List<int> GetEmployeeIdzEvaluated(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode)
        {
            return _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode != evaluationPeriodCode)
                .Where(p => p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode)) && p.EmployeeEvaluationCategories.Any(x => x.EmployeeEvaluationItems.Any(k => k.EvaluatedByEmpCode == currentEmployeeCode)))
                .Select(p => p.EmployeeCode).ToList();
        }

        /// <summary>
        /// For one employee and every period except evaluationPeriodCode, true when a listed
        /// category holds an item written by currentEmployeeCode; here the item must belong to a
        /// listed category.
        /// </summary>
        public bool CheckIsEvaluatedBeforByCurrentEmployee(int evaluationTypeCode, int currentEmployeeCode, List<int> appraisalCategoryCodes, int evaluationPeriodCode, int employeeId)
        {
            return _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode != evaluationPeriodCode && p.EmployeeCode == employeeId)
                .Any(p => p.EmployeeEvaluationCategories.Any(x => appraisalCategoryCodes.Contains(x.AppraisalCategoryCode) && x.EmployeeEvaluationItems.Any(k => k.EvaluatedByEmpCode == currentEmployeeCode)));
        }

        /// <summary>
        /// Counts evaluations of the type and period whose DepartmentCode is in the list; an empty
        /// list gives 0.
        /// </summary>
        public int GetEmployeeEvaluationCountForSameDepartment(int evaluationTypeCode, int evaluationPeriodCode, List<string> departmentCodeLst)
        {
            return _employeeEvaluationRepository.Count(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode &&
                                    departmentCodeLst.Contains(p.DepartmentCode));
        }

        /// <summary>
        /// True when any evaluation refers to the type, whatever its period.
        /// </summary>
        public bool IsEvaluationTypeUsed(int evaluationTypeCode)
        {
            return _employeeEvaluationRepository.Any(p => p.EvaluationTypeCode == evaluationTypeCode);
        }

        /// <summary>
        /// True when any evaluation refers to the period, whatever its type.
        /// </summary>
        public bool IsEvaluationPeriodUsed(int evaluationPeriodCode)
        {
            return _employeeEvaluationRepository.Any(p => p.EvaluationPeriodCode == evaluationPeriodCode);
        }


        /// <summary>
        /// Reads AppraisalCategoryCode straight from the category loaded by key.
        /// </summary>
        public int GetAppraisalCategoryCode(int employeeEvaluationCategoryCode)
        {
            return _employeeEvaluationCategoryRepository.GetById(employeeEvaluationCategoryCode).AppraisalCategoryCode;
        }

        /// <summary>
        /// Resolves the employee's evaluation code first; FirstOrDefault gives 0 when none exists,
        /// which then matches no categories unless a category has code 0.
        /// </summary>
        public List<int> GetemployeeEvaluationCategory(PositionsAppraisalElementSrch srch)
        {
            int employeeEvaluationCode = _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == srch.EvaluationTypeCode && p.EvaluationPeriodCode == srch.EvaluationPeriodCode && p.EmployeeCode == srch.EmployeeId)
                .Select(p => p.EmployeeEvaluationCode).FirstOrDefault();
            // The category-code filter is paired with a non-null check on
            // appraisalCategoryCodesList; the evaluation-code filter is always applied.
            return _employeeEvaluationCategoryRepository.GetAll()
                .WhereIf(srch.appraisalCategoryCodesList != null, x => srch.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode))
                .Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode).Select(p => p.EmployeeEvaluationCategoryCode).ToList();
        }

        /// <summary>
        /// Collects the evaluation codes of every employee for the type and period, narrowed to one
        /// employee by the WhereIf paired with EmployeeIdNull.HasValue.
        /// </summary>
        public List<int> GetAllemployeeEvaluationCategories(PositionsAppraisalElementSrch srch)
        {
            var employeeEvaluationCode = _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == srch.EvaluationTypeCode &&
                     p.EvaluationPeriodCode == srch.EvaluationPeriodCode).WhereIf(srch.EmployeeIdNull.HasValue, p => p.EmployeeCode == srch.EmployeeIdNull)
               .Select(p => p.EmployeeEvaluationCode).ToList();

            // Returns the category codes belonging to any of those evaluations, with the same
            // optional category-code filter as the single-employee version.
            return _employeeEvaluationCategoryRepository.GetAll()
                .WhereIf(srch.appraisalCategoryCodesList != null, x => srch.appraisalCategoryCodesList.Contains(x.AppraisalCategoryCode))
                .Where(p => employeeEvaluationCode.Contains(p.EmployeeEvaluationCode)).Select(p => p.EmployeeEvaluationCategoryCode).ToList();
        }

        /// <summary>
        /// Same as GetemployeeEvaluationCategory but takes plain arguments and always filters by
        /// appraisalCategoryCodes, so an empty list returns nothing.
        /// </summary>
        public List<int> GetEmployeeEvaluationCategoryList(int evaluationTypeCode, int evaluationPeriodCode, int employeeId, List<int> appraisalCategoryCodes)
        {
            var employeeEvaluationCode = _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode &&
                    p.EvaluationPeriodCode == evaluationPeriodCode && p.EmployeeCode == employeeId)
              .Select(p => p.EmployeeEvaluationCode).FirstOrDefault();

            return _employeeEvaluationCategoryRepository.GetAll()
                .Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode)
                .Where(p => appraisalCategoryCodes.Contains(p.AppraisalCategoryCode))
                .Select(p => p.EmployeeEvaluationCategoryCode).ToList();
        }

        /// <summary>
        /// Maps the first evaluation matching type, period and employee from the search object.
        /// </summary>
        public EmployeeEvaluationModel GetEmployeeEvaluation(PositionsAppraisalElementSrch srch)
        {   
            return Mapper.Map<EmployeeEvaluation, EmployeeEvaluationModel>(_employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == srch.EvaluationTypeCode && p.EvaluationPeriodCode == srch.EvaluationPeriodCode && p.EmployeeCode == srch.EmployeeId).FirstOrDefault());
        }

        /// <summary>
        /// Builds the evaluation status list shown to users: evaluations of one type and period,
        /// joined to their employees and projected straight into models with names in the requested
        /// language.
        /// </summary>
        public IList<EmployeeEvaluationModel> GetEmployeeEvaluationStatusLst(bool isPending, int evaluationTypeCode, Languages languageId, int evaluationPeriodCode,
            string departmentCodes, List<int> employeeCodes, int? blockEvaluateStatus, int?evaluateStatus, byte?locationCode)
        {
            // blockEvaluateStatus is read as a flag: 1 means only blocked evaluations, any other
            // non-null value means only unblocked ones, and null means no filter.
            var blockEvaluate = false;
            if(blockEvaluateStatus != null) { blockEvaluate = (blockEvaluateStatus == 1);}
            // isPending selects Status 0, otherwise Status 1, so pending and finished evaluations
            // are never returned together.
            var status = isPending ? 0 : 1;
            // departmentCodes is a comma-separated list; null becomes an empty string so Split has
            // a string to work on, e.g. "D1,D2" becomes two codes.
            var departmentCodeList = (departmentCodes ?? "").Split(',');

            // Each WhereIf pairs a condition on an argument with a filter, so filters for
            // departments, employees and the block flag are tied to those arguments being given.
            var queryEmployeeEvaluation = _employeeEvaluationRepository.GetAllIncluding(x => x.EmployeeEvaluationCategories)
                .Where(x => x.EvaluationTypeCode == evaluationTypeCode && x.EvaluationPeriodCode == evaluationPeriodCode)
                .Where(x => x.NotEvaluated == false && x.Status == status)
                .WhereIf(!String.IsNullOrEmpty(departmentCodes), x => departmentCodeList.Contains(x.DepartmentCode))
                .WhereIf(employeeCodes != null, x => employeeCodes.Contains(x.EmployeeCode))
                .WhereIf(blockEvaluateStatus != null, x => x.BlockEvaluate == blockEvaluate)
                .WhereIf(evaluateStatus == 1, p => !p.EmployeeEvaluationCategories.Any(x => x.EmployeeEvaluationItems.Count() == 0))
                .WhereIf(evaluateStatus == 2, p => p.EmployeeEvaluationCategories.Any(x => !x.EmployeeEvaluationItems.Any()));
            // Employees are filtered by LocationCode only when a location is given.
            var queryEmployee = _employeeRepository.GetAll()
                                .WhereIf(locationCode != null, x => x.LocationCode == locationCode);
           // Inner join on EmployeeCode, so an evaluation whose employee is not in the employee
           // query, for example at another location, is dropped.
           var jj = queryEmployeeEvaluation.Join(queryEmployee,
                employeeEvaluation => employeeEvaluation.EmployeeCode,
                employee => employee.EmployeeCode,
                (employeeEvaluation, employee) => new EmployeeEvaluationModel()
                {
                    EmployeeEvaluationCode = employeeEvaluation.EmployeeEvaluationCode,
                    EmployeeCode = employeeEvaluation.EmployeeCode,
                    EmployeeName =languageId ==Languages.Arabic? employee.Arabic_Name:employee.Name,
                    EvaluationTypeCode = employeeEvaluation.EvaluationTypeCode,
                    EvaluationTypeName = languageId == Languages.Arabic ? employeeEvaluation.EvaluationType.Arabic_Name : employeeEvaluation.EvaluationType.Name,
                    DepartmentCode = employeeEvaluation.DepartmentCode,
                    SectionCode = employeeEvaluation.SectionCode,
                    DivisionCode = employeeEvaluation.DivisionCode,
                    CreationDate = employeeEvaluation.CreationDate,
                    CreationDateHijri = employeeEvaluation.CreationDateHijri,
                    Status = employeeEvaluation.Status,
                    PeriodFromDate = employeeEvaluation.EvaluationPeriod.PeriodFromDate,
                    PeriodToDate = employeeEvaluation.EvaluationPeriod.PeriodToDate,
                    Percentage=employeeEvaluation.Percentage ?? 0,
                    BlockEvaluate = employeeEvaluation.BlockEvaluate
                }).ToList();
            // The projection sets Percentage to 0 when the stored value is null and takes names
            // from Arabic_Name only for Arabic, otherwise Name.
            return jj;            
        }

        /// <summary>
        /// Recalculates the category and overall percentages, then saves the evaluation with the
        /// new overall Percentage.
        /// </summary>
        public int UpdateEmployeeEvaluationStatus(EmployeeEvaluationModel model, bool calcByWeightElement)
        {
            double employeePercentage;
            // This call queues an edit for each category with a positive computed percentage but
            // does not commit; the Commit below follows both those edits and the evaluation edit.
            UpdateEmployeeEvaluationCategory(model.EmployeeEvaluationCode.GetValueOrDefault(), model.ModifiedBy,
                model.ModificationDate, model.ModificationDateHijri, out employeePercentage ,calcByWeightElement);
            // The computed percentage overwrites whatever Percentage the caller sent, so the saved
            // value always comes from the category data.
            model.Percentage = employeePercentage;
            var entity = Mapper.Map<EmployeeEvaluationModel, EmployeeEvaluation>(model);
            _employeeEvaluationService.Edit(entity);
            var res = _appraisalUoW.Commit();
            // Copies the entity's code back into the caller's model after Commit, as Save does.
            model.EmployeeEvaluationCode = entity.EmployeeEvaluationCode;
            return res;
        }

        /// <summary>
        /// Lists the categories of one evaluation with their percentages and, for each, how many
        /// comments are visible to the employee.
        /// </summary>
        public List<EmployeeEvaluationCategoryModel> GetemployeeEvaluationCategory(int employeeEvaluationCode, Languages languageId, int employeeCode)
        {
            var queryEmployeeEvaluation = _employeeEvaluationCategoryRepository.GetAll().Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode)
              .Select(p => new EmployeeEvaluationCategoryModel
              {
                  AppraisalCategoryName = languageId == Languages.English ? p.AppraisalCategories.Name : p.AppraisalCategories.Arabic_Name,
                  ActualPercentage = p.ActualPercentage ?? 0,
                  TargetPercentage = p.TargetPercentage,
                  CategoryPercentage= Math.Round(((p.ActualPercentage ?? 0) / p.TargetPercentage) * 100, 2),
                  ModifiedBy=p.EmployeeEvaluationCode,
                  ModificationDate=p.ModificationDate,
                  ModificationDateHijri=p.ModificationDateHijri,
                  EmployeeEvaluationCategoryCode=p.EmployeeEvaluationCategoryCode,
                  EmployeeEvaluationCode=p.EmployeeEvaluationCode
              }).ToList();
            // The comment count runs one extra count query per category after the list is loaded.
            queryEmployeeEvaluation.ForEach(x => {
                x.CommentCount = GetevaluationItemCommentCount(x.EmployeeEvaluationCategoryCode, employeeCode);
            });
            return queryEmployeeEvaluation;
        }

        private int GetevaluationItemCommentCount(int employeeEvaluationCategoryCode, int employeeCode)
        {
           // Only comments with text, flagged IsShowForEmployee, and recorded for the given
           // employee are counted.
           return _evaluationItemCommentRepository.Count(x => x.EmployeeEvaluationCategoryCode == employeeEvaluationCategoryCode && x.EmployeeCode==employeeCode &&!string.IsNullOrEmpty(x.Comment) && x.IsShowForEmployee);
        }

        /// <summary>
        /// True when every category of every listed evaluation has at least one item; an empty
        /// list, or evaluations without categories, also give true.
        /// </summary>
        public bool EmployeeIsHaveEvaluation(List<int> lstEmployeeEvaluation)
        {
            foreach (var employeeEvaluationCode in lstEmployeeEvaluation)
            {
                // Each evaluation is checked with its own query, and the loop stops at the first
                // evaluation that has a category with no items.
                if (_employeeEvaluationCategoryRepository
                    .GetAllIncluding(p => p.EmployeeEvaluationItems)
                   .Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode).ToList().Any(x => x.EmployeeEvaluationItems.Count == 0))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Recomputes each category's ActualPercentage for one evaluation from its items, queues
        /// the category edits, and returns through employeePercentage the overall result, which
        /// stays 0 when nothing scores above 0.
        /// </summary>
        private void UpdateEmployeeEvaluationCategory(int employeeEvaluationCode,
            int? currentUser, DateTime? modificationDate, string modificationDateHijri, out double employeePercentage, bool calcByWeightElement)
        {
            employeePercentage = 0;
            // Items and the appraisal category are loaded with each category because both the
            // branch choice and the scoring read them.
            var queryEmployeeEvaluation = _employeeEvaluationCategoryRepository.GetAllIncluding(x => x.EmployeeEvaluationItems, p => p.AppraisalCategories)
                .Where(p => p.EmployeeEvaluationCode == employeeEvaluationCode).AsQueryable();
            // Running totals of TargetPercentage and ActualPercentage over the categories that
            // take part, used for the overall percentage at the end.
            double sumCategoryPercentage = 0;
            double sumActualPercentage = 0;
            foreach (var employeeEvaluationCategory in queryEmployeeEvaluation)
            {

                // The appraisal category's IsCalculated flag decides whether the stored
                // ActualPercentage is kept as it is instead of being recalculated from items.
                var isCalculated = employeeEvaluationCategory.AppraisalCategories.IsCalculated;
                var employeeEvaluationCategoryPercentage = 0D;
                // True for a category whose appraisal category is calculated and that already has
                // a positive ActualPercentage.
                var isEvaluationByApproveAndFourGrades = isCalculated
                    && employeeEvaluationCategory.ActualPercentage > 0;

                // Also keeps the stored value for a calculated category whose
                // CalculationMethodCode equals 3, even if ActualPercentage is null or 0.
                var isGrade = isCalculated &&
                              employeeEvaluationCategory.AppraisalCategories.CalculationMethodCode == 3;
                // Categories kept as stored add their TargetPercentage and ActualPercentage (null
                // as 0) to the totals and are not edited.
                if (isEvaluationByApproveAndFourGrades || isGrade)
                {
                    sumCategoryPercentage += employeeEvaluationCategory.TargetPercentage;
                    sumActualPercentage += employeeEvaluationCategory.ActualPercentage ?? 0;

                }
                else
                {
                    // A category with a KPI or competency weight is scored in two parts, KPI items
                    // and competency items, each scaled by its own weight.
                    if (employeeEvaluationCategory.CategoryWeightKpi > 0 ||
                       employeeEvaluationCategory.CategoryWeightCompetency > 0)
                    {
                        // The item codes limit the repository queries below to this category's
                        // items; with no items the category keeps a percentage of 0.
                        var subItems = employeeEvaluationCategory.EmployeeEvaluationItems.Select(p => p.EmployeeEvaluationItemCode).ToList();
                        if (subItems.Count > 0)
                        {
                            double actualPercentageKpi = 0;
                            double targetPercentageKpi = 0;
                            double categTargetPercentageKpi = 0;
                            #region KPI operation
                            // Weighted mode is used only when the caller asks for it and at least
                            // one item carries an ElementWeight; otherwise the plain sum ratio
                            // below is used.
                            if (calcByWeightElement && employeeEvaluationCategory.EmployeeEvaluationItems.Any(x => x.ElementWeight != null))
                            {
                                // Distinct element codes of the category; their count also gives
                                // the even weight used when an element has no weight.
                                var appraisalElementCodes = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.AppraisalElementCode).Distinct().ToList();
                                var AppElementcodes = _appraisalElement.GetAll()
                                    .Where(p => appraisalElementCodes.Contains(p.AppraisalElementCode) && p.ElementTypeCode == (int)ElementTypeEnum.KPI)
                                    .Select(p => p.AppraisalElementCode);
                                // Number of distinct evaluators, used to average each element's
                                // summed ActualValue across them.
                                var employeeCount = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.EvaluatedByEmpCode).Distinct().Count();
                                foreach (var appraisalElementCode in AppElementcodes)
                                {
                                    // For each KPI element, e.g. two evaluators give 4 and 5 on
                                    // target 5 with weight 40: sum 9, average 4.5, and 4.5 * 40 /
                                    // 5 adds 36.
                                    var actualValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ActualValue).Sum();
                                    // Target and weight are taken from the first item of the
                                    // element, so all items of one element are expected to share
                                    // them.
                                    var targetValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.TargetValue).FirstOrDefault();
                                    var elementWeight = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ElementWeight).FirstOrDefault();
                                    var avgActualValue = actualValue / employeeCount;
                                    if (elementWeight == null)
                                    {
                                        // Integer division splits 100 evenly over all of the
                                        // category's elements, KPI and competency alike, e.g. 3
                                        // elements give 33 each.
                                        elementWeight = 100 / appraisalElementCodes.Count;
                                    }
                                    var d = avgActualValue * elementWeight / targetValue;
                                    categTargetPercentageKpi += (double)d;
                                }
                                // A 0/0 division produces NaN, which is reset to 0 so it cannot
                                // spread into the totals.
                                if (double.IsNaN(categTargetPercentageKpi))
                                {
                                    categTargetPercentageKpi = 0;
                                }
                            }
                            else
                            {
                                // Each sum is read only after an Any check on KPI items, so with
                                // no KPI items both sums stay 0.
                                if (_employeeEvaluationItem.GetAll()
                                    .Any(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.KPI))
                                {
                                    actualPercentageKpi = _employeeEvaluationItem.GetAll()
                                     .Where(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.KPI)
                                     .Select(p => p.ActualValue).Sum();
                                }
                                if (_employeeEvaluationItem.GetAll()
                                    .Any(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.KPI))
                                {
                                    targetPercentageKpi = _employeeEvaluationItem.GetAll()
                                    .Where(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.KPI)
                                    .Select(p => p.TargetValue).Sum();
                                }
                                // Plain ratio of summed actuals to summed targets, e.g. 30 of 40
                                // gives 75; with no KPI items 0 * 100 / 0 gives NaN, handled
                                // below.
                                categTargetPercentageKpi = (actualPercentageKpi * 100) / targetPercentageKpi;
                            }
                            #endregion
                            if (double.IsNaN(categTargetPercentageKpi))
                            {
                                categTargetPercentageKpi = 0;
                            }
                            // Scales the KPI result by the KPI weight, e.g. 75 with a weight of 60
                            // gives 45; a null weight counts as 0.
                            var categPercentageKpi = (categTargetPercentageKpi * employeeEvaluationCategory.CategoryWeightKpi.GetValueOrDefault()) / 100;
                            var categPercentageCompet = 0d;

                            double actualPercentageCompet = 0;
                            double categTargetPercentageCompet = 0;
                            double targetPercentageCompet = 0;

                            #region Compet operation
                            // Competency scoring mirrors the KPI block, restricted to elements
                            // whose ElementTypeCode is Competency.
                            if (calcByWeightElement && employeeEvaluationCategory.EmployeeEvaluationItems.Any(x => x.ElementWeight != null))
                            {
                                var appraisalElementCodes = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.AppraisalElementCode).Distinct().ToList();
                                var employeeCount = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.EvaluatedByEmpCode).Distinct().Count();
                                var AppElementcodes = _appraisalElement.GetAll()
                                        .Where(p => appraisalElementCodes.Contains(p.AppraisalElementCode) && p.ElementTypeCode == (int)ElementTypeEnum.Competency)
                                            .Select(p => p.AppraisalElementCode);
                                foreach (var appraisalElementCode in AppElementcodes)
                                {
                                    var actualValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ActualValue).Sum();
                                    var targetValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.TargetValue).FirstOrDefault();
                                    var elementWeight = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ElementWeight).FirstOrDefault();
                                    // The evaluator count includes everyone who rated any element
                                    // of the category, KPI or competency.
                                    var avgActualValue = actualValue / employeeCount;
                                    if (elementWeight == null)
                                    {
                                        elementWeight = 100 / appraisalElementCodes.Count;
                                    }
                                    var d = avgActualValue * elementWeight / targetValue;
                                    categTargetPercentageCompet += (double)d;
                                }
                                if (double.IsNaN(categTargetPercentageCompet))
                                {
                                    categTargetPercentageCompet = 0;
                                }
                            }
                            else
                            {
                                // As for KPI, the sums are read only when competency items exist,
                                // so otherwise they stay 0.
                                if (_employeeEvaluationItem.GetAll().Any(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.Competency))
                                {
                                    actualPercentageCompet = _employeeEvaluationItem.GetAll()
                                  .Where(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.Competency)
                                  .Select(p => p.ActualValue).Sum();
                                }
                                if (_employeeEvaluationItem.GetAll().Any(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.Competency))
                                {
                                    targetPercentageCompet = _employeeEvaluationItem.GetAll()
                                                .Where(p => subItems.Contains(p.EmployeeEvaluationItemCode) && p.AppraisalElement.ElementTypeCode == (int)ElementTypeEnum.Competency)
                                                    .Select(p => p.TargetValue).Sum();
                                }
                                //  (the sum of all Employee Evaluation Items Actual Value evaluated for employee) * 100 / the sum of all Employee Evaluation Items Target Value evaluated for employee
                                categTargetPercentageCompet = (actualPercentageCompet * 100) / targetPercentageCompet;
                            }
                            #endregion
                            // Resets NaN from a 0/0 division in either competency path to 0.
                            if (double.IsNaN(categTargetPercentageCompet))
                            {
                                categTargetPercentageCompet = 0;
                            }

                            // Scales the competency result by its weight, e.g. 80 with a weight of
                            // 40 gives 32; added to 45 from KPI that makes a category percentage
                            // of 77.
                            var categPercentageComp = (categTargetPercentageCompet * employeeEvaluationCategory.CategoryWeightCompetency.GetValueOrDefault()) / 100;
                            // employeeEvaluationCategoryPercentage equal = employeeCategoryActualPercentageKpi + employeeCategoryActualPercentageComp
                            employeeEvaluationCategoryPercentage = categPercentageKpi + categPercentageComp;
                        }
                    }
                    else
                    {
                        // Without KPI or competency weights, every element of the category is
                        // scored together, either weighted per element or by the plain sum ratio.
                        if (calcByWeightElement && employeeEvaluationCategory.EmployeeEvaluationItems.Any(x => x.ElementWeight != null))
                        {
                            var appraisalElementCodes = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.AppraisalElementCode).Distinct().ToList();
                            var employeeCount = employeeEvaluationCategory.EmployeeEvaluationItems.Select(x => x.EvaluatedByEmpCode).Distinct().Count();
                            foreach (var appraisalElementCode in appraisalElementCodes)
                            {
                                var actualValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ActualValue).Sum();
                                var targetValue = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.TargetValue).FirstOrDefault();
                                var elementWeight = employeeEvaluationCategory.EmployeeEvaluationItems.Where(x => x.AppraisalElementCode == appraisalElementCode).Select(x => x.ElementWeight).FirstOrDefault();
                                var avgActualValue = actualValue / employeeCount;
                                // Here a weight of 0 is treated like a missing one and replaced by
                                // the even share of 100.
                                if (elementWeight == null || elementWeight == 0)
                                {
                                    elementWeight = 100 / appraisalElementCodes.Count;
                                }
                                var d = avgActualValue * elementWeight / targetValue;
                                employeeEvaluationCategoryPercentage += (double)d;
                            }
                            if (double.IsNaN(employeeEvaluationCategoryPercentage))
                            {
                                employeeEvaluationCategoryPercentage = 0;
                            }
                        }
                        else
                        {
                            // Plain ratio over all items, e.g. actual 18 of target 24 gives 75; a
                            // category with no items gives 0/0, so NaN, reset to 0.
                            employeeEvaluationCategoryPercentage = (employeeEvaluationCategory.EmployeeEvaluationItems.Sum(p => p.ActualValue) * 100) / employeeEvaluationCategory.EmployeeEvaluationItems.Sum(p => p.TargetValue);
                            if (double.IsNaN(employeeEvaluationCategoryPercentage)) employeeEvaluationCategoryPercentage = 0;
                        }
                    }
                }
                // Only a positive result updates the category and joins the totals; a category
                // scoring 0 adds neither its target nor its actual value.
                if (employeeEvaluationCategoryPercentage > 0)
                {
                    // Converts the achievement into points of the category's target, e.g. 75 of a
                    // TargetPercentage of 20 gives 15.
                    var actualPrecentage = (employeeEvaluationCategoryPercentage * employeeEvaluationCategory.TargetPercentage) / 100;
                    // Builds the entity handed to EditEvaluationCategory by mapping the loaded
                    // category to its model and back; only the modification fields and
                    // ActualPercentage are then set on it.
                    var empEvalutoionCateg = AutoMapper.Mapper.Map<EmployeeEvaluationCategoryModel, EmployeeEvaluationCategory>(AutoMapper.Mapper.Map<EmployeeEvaluationCategory, EmployeeEvaluationCategoryModel>(employeeEvaluationCategory));
                    empEvalutoionCateg.ModifiedBy = currentUser;
                    empEvalutoionCateg.ModificationDate = modificationDate;
                    empEvalutoionCateg.ModificationDateHijri = modificationDateHijri;
                    // The stored value is rounded to two places, while the unrounded value goes
                    // into the running total.
                    empEvalutoionCateg.ActualPercentage = Math.Round(actualPrecentage, 2);
                    _employeeEvaluationService.EditEvaluationCategory(empEvalutoionCateg);
                    sumCategoryPercentage += employeeEvaluationCategory.TargetPercentage;
                    sumActualPercentage += actualPrecentage;
                }
            }
            // With no positive actual total, employeePercentage stays at the 0 set at the start,
            // and there is no division by the target total.
            if (sumActualPercentage > 0)
            {
                // Overall result as actual points over target points, e.g. categories 15 of 20 and
                // 24 of 30 give 39 * 100 / 50 = 78.00.
                employeePercentage = (sumActualPercentage * 100) / sumCategoryPercentage;
                employeePercentage = Math.Round(employeePercentage, 2);
            }
        }

        /// <summary>
        /// Applies caller-supplied category models without recalculating anything, then saves them
        /// all with one Commit whose result is not returned.
        /// </summary>
        public void UpdateEmployeeEvaluationCategory(List<EmployeeEvaluationCategoryModel> entityModelList)
        {
            foreach (var item in entityModelList)
            {
                // Each model is mapped to an entity and handed to the domain service in list
                // order; an empty list still reaches Commit.
                var entity = AutoMapper.Mapper.Map<EmployeeEvaluationCategoryModel, EmployeeEvaluationCategory>(item);
                _employeeEvaluationService.EditEvaluationCategory(entity);                
            }
            _appraisalUoW.Commit();
        }

    }
}
