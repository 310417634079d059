/*
 * Manages appraisal evaluation types and their periods. It reads entities through generic
 * repositories, projects them into view models, and stages writes through domain services before
 * one unit-of-work commit persists them. Saving a repeated type deletes the type's existing
 * periods and repeat dates, then rebuilds a series by shifting the first period's dates and months
 * by the repetition step. Copying a type shifts every date by a whole number of years. For types
 * that do not list specific employees, the employee scope is resolved with raw SQL through Dapper
 * against an Employees table, using a connection string the caller passes in. Methods that write
 * return the commit's result, and some return -1 instead when a check fails before anything is
 * staged.
 */
namespace BLL.Appraisal.AppServices
{
    using BLL.Base;
    using Dapper;
    using Domain.Appraisal;
    using Domain.Appraisal.DomainModels;
    using Domain.Appraisal.Services;
    using global::Models;
    using global::Models.Appraisal;
    using global::Models.Base;
    using DALTATO.Utilities;
    using DALTATOArchitectureBase.Application.Services;
    using DALTATOArchitectureBase.Domain.Repositories;
    using DALTATOArchitectureBase.Paging;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Text;
    using System.Transactions;
    using DALTATO.Common.Enums;

    /// <summary>
    /// Holds no state beyond the injected collaborators, so every call goes straight to the
    /// repositories. Writes reach the database only when a method calls Commit on the shared unit
    /// of work.
    /// </summary>
    public class EvaluationTypeAppService : IEvaluationTypeAppService
    {
        /// <summary>
        /// Unit of work shared with the domain services and repositories. Its Commit persists
        /// everything they have staged, and its int result is what the save and remove methods
        /// return.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly IEvaluationTypeDomainService _evaluationTypeService;
        private readonly IEvaluationRepeatDatesDomainService _evaluationRepeatDatesService;

        private readonly IRepository<EvaluationType> _evaluationTypeRepository;
        private readonly IRepository<EvaluationRepeatDates> _evaluationRepeatDatesRepository;
        private readonly IRepository<AppraisalElementCategory> _appraisalElementCategoryRepository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;
        private readonly IRepository<EvaluationTypeCategoryElement> _evaluationTypeCategoryElementRepository;
        private readonly IRepository<EvaluationTypeEmployee> _evaluationTypeEmployeeRepository;
        private readonly IRepository<EvaluationPeriod> _evaluationPeriodRepository;
        private readonly IRepository<EvaluationTypeSetup> _evaluationTypeSetupRepository;
        /// <summary>
        /// Rows that grant an employee the right to evaluate one appraisal category of one
        /// evaluation type, split by an IsSupervisor flag.
        /// </summary>
        private readonly IRepository<EvaluationTypeAllowedEvaluate> _evaluationTypeAllowedEvaluate;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluation;
        private readonly IRepository<EvaluationPeriodMonth> _evaluationPeriodMonthRepository;


        #region Public Functions

        /// <summary>
        /// Collaborators are supplied from outside and nothing is queried here, so construction
        /// costs no database access.
        /// </summary>
        public EvaluationTypeAppService(IAppraisalUoW appraisalUoW,
            IEvaluationTypeDomainService evaluationTypeService,
            IEvaluationRepeatDatesDomainService evaluationRepeatDatesService,
            IRepository<EvaluationType> evaluationTypeRepository,
            IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository,
            IRepository<EvaluationRepeatDates> evaluationRepeatDatesRepository,
            IRepository<EvaluationTypeEmployee> evaluationTypeEmployeeRepository,
            IRepository<EvaluationPeriod> evaluationPeriodRepository,
            IRepository<EvaluationTypeSetup> evaluationTypeSetupRepository,
            IRepository<EvaluationTypeAllowedEvaluate> evaluationTypeAllowedEvaluate,
            IRepository<EvaluationTypeCategoryElement> evaluationTypeCategoryElementRepository,
            IRepository<EmployeeEvaluation> employeeEvaluation,
            IRepository<AppraisalElementCategory> appraisalElementCategoryRepository,
            IRepository<EvaluationPeriodMonth> evaluationPeriodMonthRepository)
        {
            _appraisalUoW = appraisalUoW;
            _evaluationTypeService = evaluationTypeService;
            _evaluationRepeatDatesService = evaluationRepeatDatesService;
            _evaluationTypeRepository = evaluationTypeRepository;
            _evaluationRepeatDatesRepository = evaluationRepeatDatesRepository;
            _evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
            _evaluationTypeEmployeeRepository = evaluationTypeEmployeeRepository;
            _evaluationPeriodRepository = evaluationPeriodRepository;
            _evaluationTypeSetupRepository = evaluationTypeSetupRepository;
            _evaluationTypeAllowedEvaluate = evaluationTypeAllowedEvaluate;
            _evaluationTypeCategoryElementRepository = evaluationTypeCategoryElementRepository;
            _appraisalElementCategoryRepository = appraisalElementCategoryRepository;
            _employeeEvaluation = employeeEvaluation;
            _evaluationPeriodMonthRepository = evaluationPeriodMonthRepository;
        }

        #region Evaluation Type

        /// <summary>
        /// Loads the type, then attaches its setup looked up with the same id, so the setup row is
        /// keyed by the evaluation type code. The two are mapped together so the model carries the
        /// setup fields.
        /// </summary>
        public EvaluationTypeModel GetById(int id)
        {
            var evaluationType = _evaluationTypeRepository.GetById(id);
            evaluationType.EvaluationTypeSetup = _evaluationTypeSetupRepository.GetById(id);
            return AutoMapper.Mapper.Map<EvaluationType, EvaluationTypeModel>(evaluationType);
        }

        public int? GetEvaluationPeriodCode(int evaluationTypeCode, DateTime date)
        {
            // Both bounds are inclusive, so a date equal to a period's start or end instant matches
            // that period. Returns null when no period contains the date.
            var evaluationPeriodCode =
                _evaluationPeriodRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Where(p => date >= p.PeriodFromDate).Where(p => date <= p.PeriodToDate).Select(p => p.EvaluationPeriodCode).FirstOrDefault();
            return evaluationPeriodCode;
        }

        /// <summary>
        /// Returns periods whose status equals periodStatus, which need not be the finished status.
        /// A null type code lists periods of every type. Language 1 selects the Arabic type name
        /// and any other value selects the English name.
        /// </summary>
        public IList<EvaluationPeriodModel> GetFinishedEvaluationPeriod(int? evaluationTypeCode, int periodStatus, Languages languageid)
        {
            return _evaluationPeriodRepository.GetAll().Where(p => evaluationTypeCode == null || p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.Status == periodStatus).Select(p => new EvaluationPeriodModel
            {
                EvaluationPeriodCode = p.EvaluationPeriodCode,
                EvaluationTypeCode = p.EvaluationTypeCode,
                PeriodFromDate = p.PeriodFromDate,
                PeriodFromDateHijri = p.PeriodFromDateHijri,
                PeriodToDate = p.PeriodToDate,
                PeriodToDateHijri = p.PeriodToDateHijri,
                EvaluationTypeName = (int)languageid == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                EvaluationYear = p.EvaluationType.EvaluationYear,
                Status = (byte)p.Status
            }).ToList();

        }

        /// <summary>
        /// Every period that has left the NotStarted status is returned, finished ones included.
        /// GetOpenEvaluationPeriod differs by also dropping Finished periods.
        /// </summary>
        public IList<EvaluationPeriodModel> GetCurrentEvaluationPeriod(int? evaluationTypeCode, Languages languageid)
        {
            return _evaluationPeriodRepository.GetAll().Where(p => evaluationTypeCode == null || p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.Status != (int)EvaluationPeriodStatus.NotStarted).Select(p => new EvaluationPeriodModel
            {
                EvaluationPeriodCode = p.EvaluationPeriodCode,
                EvaluationTypeCode = p.EvaluationTypeCode,
                PeriodFromDate = p.PeriodFromDate,
                PeriodFromDateHijri = p.PeriodFromDateHijri,
                PeriodToDate = p.PeriodToDate,
                PeriodToDateHijri = p.PeriodToDateHijri,
                EvaluationTypeName = (int)languageid == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                EvaluationYear = p.EvaluationType.EvaluationYear,
                Status = (byte)p.Status
            }).ToList();

        }

        /// <summary>
        /// Keeps periods that are neither NotStarted nor Finished, limited to one type only when
        /// evaluationTypeCode is non-null.
        /// </summary>
        public IList<EvaluationPeriodModel> GetOpenEvaluationPeriod(int? evaluationTypeCode, Languages languageid)
        {
            return _evaluationPeriodRepository.GetAll().Where(p => evaluationTypeCode == null || p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.Status != (int)EvaluationPeriodStatus.NotStarted).Where(p => p.Status != (int)EvaluationPeriodStatus.Finished).Select(p => new EvaluationPeriodModel
            {
                EvaluationPeriodCode = p.EvaluationPeriodCode,
                EvaluationTypeCode = p.EvaluationTypeCode,
                PeriodFromDate = p.PeriodFromDate,
                PeriodFromDateHijri = p.PeriodFromDateHijri,
                PeriodToDate = p.PeriodToDate,
                PeriodToDateHijri = p.PeriodToDateHijri,
                EvaluationTypeName = (int)languageid == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                EvaluationYear = p.EvaluationType.EvaluationYear,
                Status = (byte)p.Status
            }).ToList();

        }

        /// <summary>
        /// Same status filter as the overload above, but across all types.
        /// </summary>
        public IList<EvaluationPeriodModel> GetOpenEvaluationPeriod(Languages languageid)
        {
            return _evaluationPeriodRepository.GetAll()
                .Where(p => p.Status != (int)EvaluationPeriodStatus.NotStarted)
                .Where(p => p.Status != (int)EvaluationPeriodStatus.Finished).Select(p => new EvaluationPeriodModel
                {
                    EvaluationPeriodCode = p.EvaluationPeriodCode,
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    PeriodFromDate = p.PeriodFromDate,
                    PeriodFromDateHijri = p.PeriodFromDateHijri,
                    PeriodToDate = p.PeriodToDate,
                    PeriodToDateHijri = p.PeriodToDateHijri,
                    EvaluationYear = p.EvaluationType.EvaluationYear,
                    Status = (byte)p.Status,
                    EvaluationTypeName = (int)languageid == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name
                }).ToList();
        }

        /// <summary>
        /// Paged variant. Filtering and projection live in GetEvaluationPeriodQueryable, and paging
        /// is applied to that deferred query so it runs in the database.
        /// </summary>
        public PagingResult<EvaluationPeriodModel> GetEvaluationPeriod(QuickSearchModel search, int? evaluationTypeCode, Languages languageid, int? evaluationYear, PagingRequest pagingRequest)
        {
            return GetEvaluationPeriodQueryable(search, evaluationTypeCode, languageid, evaluationYear).ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Passes a null search, so the type and year filters always apply.
        /// </summary>
        public IList<EvaluationPeriodModel> GetEvaluationPeriod(int? evaluationTypeCode, Languages languageid, int? evaluationYear)
        {
            return GetEvaluationPeriodQueryable(null, evaluationTypeCode, languageid, evaluationYear).ToList();
        }

        /// <summary>
        /// Builds a deferred query; nothing runs until the caller enumerates or pages it. An active
        /// quick search replaces the type and year filters rather than narrowing them, so a quick
        /// search made while a type is chosen still returns matches from every type.
        /// </summary>
        public IQueryable<EvaluationPeriodModel> GetEvaluationPeriodQueryable(QuickSearchModel search, int? evaluationTypeCode, Languages languageid, int? evaluationYear)
        {
            var query = _evaluationPeriodRepository.GetAll();
            // Quick search applies only when its flag is set and its text is non-empty. A null
            // search object falls through to the ordinary filters.
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = ApplayQuickSearch(search, query);
            }
            else
            {
                query = query.Where(p => evaluationTypeCode == null || p.EvaluationTypeCode == evaluationTypeCode)
                    .Where(p => evaluationYear == null || p.EvaluationType.EvaluationYear == evaluationYear);
            }

            // Unlike the list methods above, this projection also carries StepNumber, the position
            // of the period within a repeated series.
            return query.Select(p => new EvaluationPeriodModel
            {
                EvaluationPeriodCode = p.EvaluationPeriodCode,
                EvaluationTypeCode = p.EvaluationTypeCode,
                PeriodFromDate = p.PeriodFromDate,
                PeriodFromDateHijri = p.PeriodFromDateHijri,
                PeriodToDate = p.PeriodToDate,
                PeriodToDateHijri = p.PeriodToDateHijri,
                EvaluationTypeName = (int)languageid == 1 ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                EvaluationYear = p.EvaluationType.EvaluationYear,
                Status = (byte)p.Status,
                StepNumber = p.StepNumber
            }).AsQueryable();
        }

        /// <summary>
        /// Matches the text against several fields: either type name as a substring, the type's
        /// year as an exact string, either Hijri date string exactly, or the Gregorian start or end
        /// date when the text parses as a date. TruncateTime drops the time part in the database,
        /// so a stored start that has a time of day still equals the parsed date.
        /// </summary>
        private IQueryable<EvaluationPeriod> ApplayQuickSearch(QuickSearchModel search, IQueryable<EvaluationPeriod> query)
        {
            var dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
            query = query.Where(p => p.EvaluationType.Name.Contains(search.SrchQuickSearch) || p.EvaluationType.Arabic_Name.Contains(search.SrchQuickSearch)
                                     || p.EvaluationType.EvaluationYear.ToString() == search.SrchQuickSearch
                                     || p.PeriodFromDateHijri == search.SrchQuickSearch
                                     || p.PeriodToDateHijri == search.SrchQuickSearch
                                     || (DbFunctions.TruncateTime(p.PeriodFromDate) == dateNewFromat)
                                     || (DbFunctions.TruncateTime(p.PeriodToDate) == dateNewFromat));
            return query;
        }

        /// <summary>
        /// Eagerly loads the period's months and its type so the mapped model can show both. The
        /// first match is taken.
        /// </summary>
        public EvaluationPeriodModel GetEvaluationPeriodById(int evaluationPeriodCode)
        {
            var model = _evaluationPeriodRepository.Get(p => p.EvaluationPeriodCode == evaluationPeriodCode, p => p.EvaluationPeriodMonths, p => p.EvaluationType).FirstOrDefault();
            return AutoMapper.Mapper.Map<EvaluationPeriod, EvaluationPeriodModel>(model);
        }

        /// <summary>
        /// Takes the first period of the type in whatever order the database returns, with its
        /// months loaded. For a repeated type that need not be step 1.
        /// </summary>
        public EvaluationPeriodModel GetEvaluationPeriodByTypeCode(int evaluationTypeCode)
        {
            var model = _evaluationPeriodRepository.Get(p => p.EvaluationTypeCode == evaluationTypeCode, p => p.EvaluationPeriodMonths).FirstOrDefault();
            return AutoMapper.Mapper.Map<EvaluationPeriod, EvaluationPeriodModel>(model);
        }

        /// <summary>
        /// Closed-interval test: two ranges overlap when each starts on or before the other ends.
        /// Example: 1–10 and 10–20 overlap because 1 ≤ 20 and 10 ≥ 10. 1–9 and 10–20 do not,
        /// because 9 ≥ 10 fails.
        /// </summary>
        public static Boolean HasOverlap(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            // mathmatical fomula employed 
            return start1 <= end2 && end1 >= start2;
        }

        /// <summary>
        /// Returns false when the candidate period's dates touch or cross any other period of the
        /// same type. When editing, the period's own code is excluded so it is not compared with
        /// its stored self. A new period has a null code and is compared with all of them.
        /// </summary>
        private bool ValidateOverlapPeriodDates(EvaluationPeriodModel model)
        {
            var listOfExistingPeriods =
                _evaluationPeriodRepository.GetAll().Where(p => p.EvaluationTypeCode == model.EvaluationTypeCode)
                    .Where(p => model.EvaluationPeriodCode == null || p.EvaluationPeriodCode != model.EvaluationPeriodCode).ToList();
            // A missing start or end becomes DateTime.MinValue. A candidate with no end date
            // therefore ends at the minimum date and overlaps no period that starts later.
            DateTime currntPeriodDateStart = model.PeriodFromDate.GetValueOrDefault();
            DateTime currntPeriodDateEnd = model.PeriodToDate.GetValueOrDefault();
            foreach (var existingPeriod in listOfExistingPeriods)
            {
                DateTime ecistingPeriodDateStart = existingPeriod.PeriodFromDate;
                DateTime ecistingPeriodDateEnd = existingPeriod.PeriodToDate;
                var existCurrentPeriod = HasOverlap(currntPeriodDateStart, currntPeriodDateEnd, ecistingPeriodDateStart, ecistingPeriodDateEnd);
                var currntExistPeriod = HasOverlap(ecistingPeriodDateStart, ecistingPeriodDateEnd, currntPeriodDateStart, currntPeriodDateEnd);
                if (existCurrentPeriod || currntExistPeriod)
                {
                    return false;
                }
            }
            return true;
        }

        private bool ValidateOverlapPeriodMonths(EvaluationPeriodModel model)
        {
            var query = _evaluationPeriodRepository.Get(p => p.EvaluationTypeCode == model.EvaluationTypeCode, p => p.EvaluationPeriodMonths)
               .Where(p => model.EvaluationPeriodCode == null || p.EvaluationPeriodCode != model.EvaluationPeriodCode);
            var periodsMonths = query.ToList().SelectMany(p => p.EvaluationPeriodMonths).Select(p => p.Month).ToList();
            var evaluationMonths = periodsMonths.Intersect(model.EvaluationPeriodMonths.Select(p => p.Month)).ToList();
            if (evaluationMonths.Any())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns -1 before mapping when the dates overlap another period of the same type.
        /// Otherwise a non-null code edits and a null code adds. The key is copied back into the
        /// model only after Commit, because that is when the database assigns it to a new row.
        /// </summary>
        public int SaveEvaluationPeriod(EvaluationPeriodModel model)
        {
            if (!ValidateOverlapPeriodDates(model))
            {
                return -1;
            }
            var domainmodel = AutoMapper.Mapper.Map<EvaluationPeriodModel, EvaluationPeriod>(model);
            if (model.EvaluationPeriodCode != null)
            {
                _evaluationTypeService.EditEvaluationPeriod(domainmodel);
            }
            else
            {
                _evaluationTypeService.AddEvaluationPeriod(domainmodel);
            }
            var result = _appraisalUoW.Commit();
            model.EvaluationPeriodCode = domainmodel.EvaluationPeriodCode;
            return result;
        }

        /// <summary>
        /// The removal is staged and committed in one call, so the return value is the unit of
        /// work's commit result.
        /// </summary>
        public int RemoveEvaluationPeriod(int evaluationPeriodCode)
        {
            _evaluationTypeService.RemoveEvaluationPeriod(evaluationPeriodCode);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Counts the periods whose EvaluationTypeCode equals the argument.
        /// </summary>
        public int EvaluationTypePeriodCount(int evaluationPeriodCode)
        {
            return _evaluationPeriodRepository.GetAll().Count(p => p.EvaluationTypeCode == evaluationPeriodCode);
        }

        /// <summary>
        /// Returns types of the given year that list specific employees and include at least one
        /// employee in the given department.
        /// </summary>
        public List<int> GetSepecificEvaluationTypeIdz(string departmentCode, int year)
        {
            return _evaluationTypeRepository.GetAll().Where(p => p.EvaluationYear == year && p.IsSpecificEmployees).Where(p => p.EvaluationTypeEmployees.Any(x => x.DepartmentCode == departmentCode)).Select(p => p.EvaluationTypeCode).ToList();
        }

        /// <summary>
        /// Handles the types of the year that define their audience by ranges instead of listed
        /// employees. Each type's ranges become a search resolved in SQL, one database round trip
        /// per type. A type is kept when the resulting department codes include departmentCode.
        /// </summary>
        public List<int> GetEvaluationTypNotSpecificEmployees(string departmentCode, int year, string connection)
        {
            var list = new List<int>();
            var evaluationTypeLst = _evaluationTypeRepository.GetAll().Where(p => p.EvaluationYear == year && !p.IsSpecificEmployees).ToList();
            foreach (var item in AutoMapper.Mapper.Map<List<EvaluationType>, List<EvaluationTypeModel>>(evaluationTypeLst))
            {
                var search = new EvaluationEmployeeSrch()
                {
                    FromLocationCode = item.FromLocationCode,
                    ToLocationCode = item.ToLocationCode,
                    FromDivisionCode = item.FromDivisionCode,
                    ToDivisionCode = item.ToDivisionCode,
                    FromDepartmentCode = item.FromDepartmentCode,
                    ToDepartmentCode = item.ToDepartmentCode,
                    FromSectionCode = item.FromSectionCode,
                    ToSectionCode = item.ToSectionCode,
                    FromPositionCode = item.FromPositionCode,
                    ToPositionCode = item.ToPositionCode,
                    FromLevelCode = item.FromLevelCode,
                    ToLevelCode = item.ToLevelCode,
                    FromHiringDate = item.FromHiringDate,
                    ToHiringDate = item.ToHiringDate,
                    FromContractDate = item.FromContractDate,
                    ToContractDate = item.ToContractDate,
                    FromProbationDate = item.FromProbationDate,
                    ToProbationDate = item.ToProbationDate,
                    IsActiveOnly = item.IsActiveOnly
                };
                // Each call opens and disposes its own connection from the connection string.
                var deprtmentLst = GetDepartmentFromNotSpecificEmployees(search, connection);
                if (deprtmentLst.Contains(departmentCode))
                {
                    list.Add(item.EvaluationTypeCode.GetValueOrDefault());
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the distinct department codes of employees that match every range that is set. A
        /// null bound leaves that side open, so a search with nothing set returns every department
        /// in the table. Only the ranges are used here; the search's code lists are not read.
        /// </summary>
        private List<string> GetDepartmentFromNotSpecificEmployees(EvaluationEmployeeSrch search, string connection)
        {
            var list = new List<string>();
            using (IDbConnection db = new SqlConnection(connection))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Select distinct(DepartmentCode) ");
                sb.AppendLine("from Employees as emp ");
                sb.AppendLine("where (@FromLocationCode is null or  LocationCode >= @FromLocationCode) ");
                sb.AppendLine("and (@ToLocationCode is null or  LocationCode <= @ToLocationCode)");
                // Division, department, section and position codes are cast to int before
                // comparing, so stored codes must be numeric text. The ranges are numeric: bounds
                // 5 to 20 accept code "10", which a text comparison would place below "5".
                sb.AppendLine("and (@FromDivisionCode is null or  CAST(DivisionCode AS int) >= @FromDivisionCode) ");
                sb.AppendLine("and (@ToDivisionCode is null or  CAST(DivisionCode AS int) <= @ToDivisionCode)");
                sb.AppendLine("and (@FromDepartmentCode is null or  CAST(DepartmentCode AS int) >= @FromDepartmentCode) ");
                sb.AppendLine("and (@ToDepartmentCode is null or  CAST(DepartmentCode AS int) <= @ToDepartmentCode)");
                sb.AppendLine("and (@FromSectionCode is null or  CAST(SectionCode AS int) >= @FromSectionCode) ");
                sb.AppendLine("and (@ToSectionCode is null or  CAST(SectionCode AS int) <= @ToSectionCode)");
                sb.AppendLine("and (@FromPositionCode is null or  CAST(PositionCode AS int) >= @FromPositionCode) ");
                sb.AppendLine("and (@ToPositionCode is null or  CAST(PositionCode AS int) <= @ToPositionCode)");
                sb.AppendLine("and (@FromLevelCode is null or  LevelCode  >= @FromLevelCode) ");
                sb.AppendLine("and (@ToLevelCode is null or  LevelCode  <= @ToLevelCode)");
                sb.AppendLine("and (@FromHiringDate is null or  HiringDate  >= @FromHiringDate) ");
                sb.AppendLine("and (@ToHiringDate is null or  HiringDate  <= @ToHiringDate)");
                sb.AppendLine("and (@FromContractDate is null or  ContractDate  >= @FromContractDate) ");
                sb.AppendLine("and (@ToContractDate is null or  ContractDate  <= @ToContractDate)");
                sb.AppendLine("and (@FromProbationDate is null or  ProbationDate  >= @FromProbationDate) ");
                sb.AppendLine("and (@ToProbationDate is null or  ProbationDate  <= @ToProbationDate)");
                // The active filter is appended only when requested; otherwise inactive employees
                // are included too.
                if (search.IsActiveOnly)
                {
                    sb.AppendLine("and (Active  = 1)");
                }
                // Dapper binds each anonymous-object property to the @ parameter of the same name.
                // A null property is sent as a database null, which switches its condition off.
                var ddd = db.Query<string>(sb.ToString(), new
                {
                    search.FromLocationCode,
                    search.ToLocationCode,
                    search.FromDivisionCode,
                    search.ToDivisionCode,
                    search.FromDepartmentCode,
                    search.ToDepartmentCode,
                    search.FromSectionCode,
                    search.ToSectionCode,
                    search.FromPositionCode,
                    search.ToPositionCode,
                    search.FromLevelCode,
                    search.ToLevelCode,
                    search.FromHiringDate,
                    search.ToHiringDate,
                    search.FromContractDate,
                    search.ToContractDate,
                    search.FromProbationDate,
                    search.ToProbationDate
                }).ToList();
                list.AddRange(ddd);
            }
            return list;
        }

        /// <summary>
        /// search must not be null here, because its flag is read without a null check. A quick
        /// search replaces the year filter. EvaluationTypeUsed is true when any employee evaluation
        /// refers to the type.
        /// </summary>
        public PagingResult<EvaluationTypeModel> GetAll(QuickSearchModel search, int? evaluationTypeYear, PagingRequest pagingRequest)
        {
            var query = _evaluationTypeRepository.GetAll();
            if (search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = ApplayQuickSearch(search, query);
            }
            else
            {
                query = query.Where(p => evaluationTypeYear == null || p.EvaluationYear == evaluationTypeYear);
            }
            return query.Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                IsRepeated = p.IsRepeated,
                EvaluationYear = p.EvaluationYear,
                RepeatedEachMonth = p.RepeatedEachMonth,
                IsSpecificEmployees = p.IsSpecificEmployees,
                EvaluationTypeUsed = p.EmployeeEvaluations.Any()
            }).ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// Names match by substring in either language. The year must equal the whole text, so
        /// partial year text does not match.
        /// </summary>
        private IQueryable<EvaluationType> ApplayQuickSearch(QuickSearchModel search, IQueryable<EvaluationType> query)
        {
            query = query.Where(p => p.Arabic_Name.Contains(search.SrchQuickSearch) || p.Name.Contains(search.SrchQuickSearch) || p.EvaluationYear.ToString() == search.SrchQuickSearch);
            return query;
        }

        /// <summary>
        /// The id list is translated into an IN clause; an empty list gives an empty result.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationTypeByIdz(List<int> evaluationIdz)
        {
            return _evaluationTypeRepository.GetAll().Where(p => evaluationIdz.Contains(p.EvaluationTypeCode)).Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear
            }).ToList();
        }

        /// <summary>
        /// Both names get a hyphen and the year appended: a type named Annual for year 2024 reads
        /// "Annual-2024". The year field is returned unchanged as well.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationTypeWithYear()
        {
            return _evaluationTypeRepository.GetAll().Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name + "-" + p.EvaluationYear,
                Name = p.Name + "-" + p.EvaluationYear,
                EvaluationYear = p.EvaluationYear
            }).ToList();
        }

        public IList<EvaluationTypeModel> GetEvaluationTypes()
        {
            return _evaluationTypeRepository.GetAll().Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear,
                ReportCode = p.ReportCode
            }).ToList();
        }

        /// <summary>
        /// Keeps types that have at least one period whose status is 1.
        /// </summary>
        public IList<EvaluationTypeModel> GetOpenedEvaluationType()
        {
            return _evaluationTypeRepository.GetAll().Where(x => x.EvaluationPeriods.Any(a => a.Status == 1))
            .Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear,
                ReportCode = p.ReportCode
            }).ToList();
        }

        /// <summary>
        /// Returns types that already have employee evaluations and include at least one category
        /// computed by the Attendance calculation method.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationTypeHaveAttendance()
        {
            return _evaluationTypeRepository.GetAll().Where(p => p.EmployeeEvaluations.Any())
                .Where(p => p.EvaluationTypeCategories.Any(x => x.AppraisalCategory.CalculationMethodCode == (int)CalculationMethodType.Attendance))
             .Select(p => new EvaluationTypeModel
             {
                 EvaluationTypeCode = p.EvaluationTypeCode,
                 Arabic_Name = p.Arabic_Name,
                 Name = p.Name,
                 EvaluationYear = p.EvaluationYear
             }).ToList();
        }

        /// <summary>
        /// Returns types with at least one evaluation, at least one Finished period and a curve
        /// assigned. The curve code is included in each model.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationPeriodFinished()
        {
            return _evaluationTypeRepository.GetAll().Where(p => p.EmployeeEvaluations.Any()).Where(p => p.EvaluationPeriods.Any(x => x.Status == (byte)EvaluationPeriodStatus.Finished))
                .Where(p => p.CurveCode != null).Select(p => new EvaluationTypeModel
                {
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    Arabic_Name = p.Arabic_Name,
                    Name = p.Name,
                    EvaluationYear = p.EvaluationYear,
                    CurveCode = p.CurveCode
                }).ToList();
        }

        /// <summary>
        /// Returns types in which the employee has an evaluation record.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationTypesForEvaluatedEmployee(int employeeCode)
        {
            return _evaluationTypeRepository.GetAll().Where(p => p.EmployeeEvaluations.Any(x => x.EmployeeCode == employeeCode)).Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear
            }).ToList();
        }

        /// <summary>
        /// Builds the employee's list in two steps. First come the types where the employee already
        /// has an evaluation, then types where the employee holds an evaluate grant. Codes already
        /// found are excluded from the second step, so no type appears twice. Both queries project
        /// the setup's two hide flags.
        /// </summary>
        public IList<EvaluationTypeModel> GetEvaluationTypesByEmployeeCode(int employeeCode)
        {

            var lstModel = _evaluationTypeRepository.GetAll().Where(p => p.EmployeeEvaluations.Any(x => x.EmployeeCode == employeeCode)).Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear,
                EvaluationTypeSetup = new EvaluationTypeSetupModel
                {
                    HideCourses = p.EvaluationTypeSetup.HideCourses,
                    HidePromotionStatus = p.EvaluationTypeSetup.HidePromotionStatus
                }
            }).ToList();

            var evaluationTypeCodeList = lstModel.Select(p => p.EvaluationTypeCode).ToList();
            // A type granted for several categories yields repeated codes in this list. The
            // following query still returns each such type once, because it filters types by
            // membership in the list.
            var allowedEvaluationTypeLst = _evaluationTypeAllowedEvaluate.GetAll().Where(p => p.EmployeeCode == employeeCode && !evaluationTypeCodeList.Contains(p.EvaluationTypeCode))
                .Select(p => p.EvaluationTypeCode).ToList();
            lstModel.AddRange(_evaluationTypeRepository.GetAll().Where(p => allowedEvaluationTypeLst.Contains(p.EvaluationTypeCode)).Select(p => new EvaluationTypeModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                Arabic_Name = p.Arabic_Name,
                Name = p.Name,
                EvaluationYear = p.EvaluationYear,
                EvaluationTypeSetup = new EvaluationTypeSetupModel
                {
                    HideCourses = p.EvaluationTypeSetup.HideCourses,
                    HidePromotionStatus = p.EvaluationTypeSetup.HidePromotionStatus
                }
            }).ToList());


            return lstModel;
        }

        /// <summary>
        /// Returns false when another type of the same year already uses either the Arabic or the
        /// English name; a clash in one language is enough.
        /// </summary>
        private bool ValidateSave(EvaluationTypeModel model)
        {

            var isExistAr = _evaluationTypeRepository.GetAll().Any(p => p.Arabic_Name == model.Arabic_Name && p.EvaluationYear == model.EvaluationYear);
            var isExistEn = _evaluationTypeRepository.GetAll().Any(p => p.Name == model.Name && p.EvaluationYear == model.EvaluationYear);

            if (isExistAr || isExistEn)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The duplicate-name check runs only for new types, not edits. A rejected new type returns
        /// -1 with nothing staged.
        /// </summary>
        public int Save(EvaluationTypeModel model)
        {
            var domainmodel = AutoMapper.Mapper.Map<EvaluationTypeModel, EvaluationType>(model);
            if (model.EvaluationTypeCode != null)
            {
                _evaluationTypeService.Edit(domainmodel);
            }
            else
            {
                if (!ValidateSave(model))
                {
                    return -1;
                }
                _evaluationTypeService.Add(domainmodel);
            }
            // The generated key is copied back after Commit so SaveEvaluationPeriods can attach
            // the periods to it.
            var result = _appraisalUoW.Commit();
            model.EvaluationTypeCode = domainmodel.EvaluationTypeCode;

            // Period regeneration is skipped when the model reports its periods are used in
            // employee evaluations, so those periods are not deleted. It runs after the type's own
            // commit and commits separately. An exception from it does not reach the caller, and
            // the returned value is the first commit's result.
            try
            {
                if (!model.EvaluationPeriodUsedInEmpEvaluation)
                {
                    SaveEvaluationPeriods(model);
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Replaces rather than merges. Existing periods and repeat dates of the type are staged
        /// for removal before the new ones are added, and the Commit at the end of either branch
        /// persists both. model.EvaluationPeriod must be set, since its fields seed every generated
        /// period.
        /// </summary>
        private void SaveEvaluationPeriods(EvaluationTypeModel model)
        {
            _evaluationTypeService.RemoveEvaluationPeriodRange(GetEvaluationPeriodIdz(model.EvaluationTypeCode));
            _evaluationRepeatDatesService.RemoveRange(GetEvaluationRepeatDatesIdz(model.EvaluationTypeCode));
            model.EvaluationPeriod.EvaluationTypeCode = model.EvaluationTypeCode;
            // A non-repeated type gets exactly one period, the model's own, in the else branch.
            if (model.IsRepeated)
            {
                bool hasNotificationDate = model.EvaluationPeriod.StartNotificationDate.HasValue;
                var noMonth = model.RepeatedEachMonth.GetValueOrDefault();
                int repeateNumber = 1;
                // Maps the repetition step in months to the number of periods built: 1→12, 2→6,
                // 3→4, 4→3, 5→2, 6→2. Any other value, including an unset step read as 0, keeps
                // one period, and a step of 0 leaves its dates unshifted.
                switch (noMonth)
                {
                    case 1:
                        repeateNumber = 12;
                        break;
                    case 2:
                        repeateNumber = 6;
                        break;
                    case 3:
                        repeateNumber = 4;
                        break;
                    case 4:
                        repeateNumber = 3;
                        break;
                    case 5:
                        repeateNumber = 2;
                        break;
                    case 6:
                        repeateNumber = 2;
                        break;
                }
                // Missing Gregorian dates fall back to DateTime.MinValue. The first period keeps
                // the Hijri strings exactly as entered; later ones are recomputed from the shifted
                // Gregorian dates.
                var periodFromDate = model.EvaluationPeriod.PeriodFromDate.GetValueOrDefault();
                var periodFromDateHijir = model.EvaluationPeriod.PeriodFromDateHijri;
                var periodToDate = model.EvaluationPeriod.PeriodToDate.GetValueOrDefault();
                var periodToDateHijri = model.EvaluationPeriod.PeriodToDateHijri;
                DateTime? startNotificationDate = null;
                if (model.EvaluationPeriod.StartNotificationDate.HasValue)
                {
                    startNotificationDate = model.EvaluationPeriod.StartNotificationDate.GetValueOrDefault();
                }
                var evaluationMonths = model.EvaluationPeriod.EvaluationPeriodMonths;
                var lstEvaluationPeriod = new List<EvaluationPeriodModel>();
                // Each pass records the current dates, then advances them for the next pass.
                // Example: step 3 with a first period spanning January to March builds four
                // periods, covering January–March, April–June, July–September and
                // October–December, with StepNumber 1 to 4.
                for (int i = 1; i <= repeateNumber; i++)
                {
                    var p = new EvaluationPeriodModel();
                    p.StepNumber = i;
                    p.PeriodFromDate = periodFromDate;
                    p.PeriodFromDateHijri = periodFromDateHijir;
                    p.PeriodToDate = periodToDate;
                    p.PeriodToDateHijri = periodToDateHijri;
                    p.Status = model.EvaluationPeriod.Status;
                    p.EvaluationTypeCode = model.EvaluationTypeCode;
                    p.EvaluationPeriodMonths = evaluationMonths;
                    p.StartNotificationDate = startNotificationDate;
                    p.RepetitionRate = model.EvaluationPeriod.RepetitionRate;
                    lstEvaluationPeriod.Add(p);
                    // AddMonths clamps to the last valid day, and each shift starts from the
                    // previous step's value, so a shortened day carries forward. An end on 31
                    // January with step 1 becomes the 28th or 29th of February, then the 28th or
                    // 29th of March rather than the 31st.
                    periodFromDate = periodFromDate.AddMonths(noMonth);
                    periodFromDateHijir = DateTimeUtilities.ConvertDateToHijri(periodFromDate, 0);
                    periodToDate = periodToDate.AddMonths(noMonth);
                    periodToDateHijri = DateTimeUtilities.ConvertDateToHijri(periodToDate, 0);
                    // Step 1 uses the model's own month list; each later step gets a fresh list
                    // shifted by the step.
                    evaluationMonths = GetNextMonths(evaluationMonths, noMonth);
                    // Without a start notification date every period keeps it null. With one, it
                    // moves by the same step as the period dates.
                    if (hasNotificationDate)
                    {
                        startNotificationDate = startNotificationDate.GetValueOrDefault().AddMonths(noMonth);
                    }
                }
                var lst = AutoMapper.Mapper.Map<List<EvaluationPeriodModel>, List<EvaluationPeriod>>(lstEvaluationPeriod);
                _evaluationTypeService.AddRangeEvaluationPeriod(lst);
                // Repeat dates are built only when at least one of the hiring, contract or
                // probation From dates is set.
                if (model.FromHiringDate.HasValue || model.FromContractDate.HasValue || model.FromProbationDate.HasValue)
                {
                    SaveEvaluationRepeatDates(model, repeateNumber);
                }
                _appraisalUoW.Commit();
            }
            else
            {
                var evaluationPeriod = AutoMapper.Mapper.Map<EvaluationPeriodModel, EvaluationPeriod>(model.EvaluationPeriod);
                _evaluationTypeService.AddEvaluationPeriod(evaluationPeriod);
                _appraisalUoW.Commit();
            }
        }

        /// <summary>
        /// Adds the step to each month and carries into the next year at most once. Month 11 plus 3
        /// gives 14, stored as month 2 of the following year. The result stays within 1–12 while
        /// the step is 12 or less. The input list is left unchanged.
        /// </summary>
        private List<EvaluationPeriodMonthModel> GetNextMonths(List<EvaluationPeriodMonthModel> oldPeriodMonths, int numberOfAddMonth)
        {
            var periodMonthLst = new List<EvaluationPeriodMonthModel>();
            foreach (var item in oldPeriodMonths)
            {
                var newEp = new EvaluationPeriodMonthModel();
                var month = item.Month + numberOfAddMonth;
                newEp.Month = month;
                newEp.Year = item.Year;
                if (month <= 12)
                {
                    periodMonthLst.Add(newEp);
                }
                else
                {
                    month = month - 12;
                    newEp.Month = month;
                    newEp.Year = item.Year + 1;
                    periodMonthLst.Add(newEp);
                }
            }
            return periodMonthLst;
        }

        /// <summary>
        /// Goes to the first of the month, adds a month and steps back one day. Any day in April
        /// gives 30 April; any day in February gives the 28th, or the 29th in a leap year. The time
        /// of day is dropped.
        /// </summary>
        public static DateTime LastDayOfMonth(DateTime dt)
        {
            DateTime dt2 = new DateTime(dt.Year, dt.Month, 1);
            return dt2.AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// Writes repeat date ranges for steps 2 to numberOfRepeated only. Step 1 is the type's own
        /// hiring, contract and probation ranges, so it is not stored. Each kind of range present
        /// on the model is shifted cumulatively by the repetition step. Rows are staged for the
        /// caller's Commit to persist.
        /// </summary>
        private void SaveEvaluationRepeatDates(EvaluationTypeModel model, int numberOfRepeated)
        {
            var numberOfAddMonth = model.RepeatedEachMonth.GetValueOrDefault();
            var evaluationTypeCode = model.EvaluationTypeCode.GetValueOrDefault();
            // A range is used only when its From date is set. A missing To date then defaults to
            // DateTime.MinValue before shifting.
            var fromHiringDate = model.FromHiringDate.GetValueOrDefault();
            var toHiringDate = model.ToHiringDate.GetValueOrDefault();
            var fromContractDate = model.FromContractDate.GetValueOrDefault();
            var toContractDate = model.ToContractDate.GetValueOrDefault();
            var fromProbationDate = model.FromProbationDate.GetValueOrDefault();
            var toProbationDate = model.ToProbationDate.GetValueOrDefault();
            var lst = new List<EvaluationRepeatDatesModel>();
            // Example: step 3 with four periods shifts a hiring range by three, six and nine
            // months for steps 2, 3 and 4, producing three hiring rows.
            for (int i = 2; i <= numberOfRepeated; i++)
            {
                if (model.FromHiringDate.HasValue)
                {
                    fromHiringDate = fromHiringDate.AddMonths(numberOfAddMonth);
                    toHiringDate = toHiringDate.AddMonths(numberOfAddMonth);
                    // When the "until end of month" flag is set, the snapped end is also the base
                    // for the next shift. An end of 30 April shifted one month gives 30 May and
                    // snaps to 31 May. The next shift clamps to 30 June, which is already month
                    // end.
                    if (model.UntilEndMontHiring)
                        toHiringDate = LastDayOfMonth(toHiringDate);
                    var evaluationRepeatDatesHiring = GetEvaluationRepeatDate(evaluationTypeCode, fromHiringDate, i, toHiringDate, (int)EvaluationPeriodDateType.Hiring);
                    lst.Add(evaluationRepeatDatesHiring);
                }
                if (model.FromContractDate.HasValue)
                {
                    fromContractDate = fromContractDate.AddMonths(numberOfAddMonth);
                    toContractDate = toContractDate.AddMonths(numberOfAddMonth);
                    if (model.UntilEndMontContract)
                        toContractDate = LastDayOfMonth(toContractDate);
                    var evaluationRepeatDatesContract = GetEvaluationRepeatDate(evaluationTypeCode, fromContractDate, i, toContractDate, (int)EvaluationPeriodDateType.Contract);
                    lst.Add(evaluationRepeatDatesContract);
                }
                if (model.FromProbationDate.HasValue)
                {
                    fromProbationDate = fromProbationDate.AddMonths(numberOfAddMonth);
                    toProbationDate = toProbationDate.AddMonths(numberOfAddMonth);
                    if (model.UntilEndMontProbation)
                        toProbationDate = LastDayOfMonth(toProbationDate);
                    var evaluationRepeatDatesProbation = GetEvaluationRepeatDate(evaluationTypeCode, fromProbationDate, i, toProbationDate
                        , (int)EvaluationPeriodDateType.Probation);
                    lst.Add(evaluationRepeatDatesProbation);
                }
            }

            // OrderBy is stable, so within each date type the rows stay in step order.
            lst = lst.OrderBy(p => p.DateType).ToList();
            var evaluationRepeatDatesModel = AutoMapper.Mapper.Map<List<EvaluationRepeatDatesModel>, List<EvaluationRepeatDates>>(lst);
            _evaluationRepeatDatesService.Add(evaluationRepeatDatesModel);

        }

        /// <summary>
        /// Factory for one repeat-date row. The toHiringDate parameter is used as the end date for
        /// every date type, not only hiring.
        /// </summary>
        private static EvaluationRepeatDatesModel GetEvaluationRepeatDate(int evaluationTypeCode, DateTime fromDate, int stepNumber, DateTime toHiringDate, int dateType)
        {
            var evaluationRepeatDatesHiring = new EvaluationRepeatDatesModel
            {
                EvaluationTypeCode = evaluationTypeCode,
                FromDate = fromDate,
                ToDate = toHiringDate,
                DateType = dateType,
                StepNumber = stepNumber
            };
            return evaluationRepeatDatesHiring;
        }

        /// <summary>
        /// Returns -1 when any employee evaluation uses the type. Otherwise the domain service
        /// removes it and the commit result is returned.
        /// </summary>
        public int Remove(int id)
        {
            if (_employeeEvaluation.Any(p => p.EvaluationTypeCode == id))
            {
                return -1;
            }

            _evaluationTypeService.Remove(id);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Loads the type with its categories and employee list. Single throws when no type has the
        /// id.
        /// </summary>
        public EvaluationTypeModel GetEntityLog(int id)
        {
            var model = _evaluationTypeRepository.GetAllIncluding(p => p.EvaluationTypeCategories, p => p.EvaluationTypeEmployees).Single(p => p.EvaluationTypeCode == id);
            return AutoMapper.Mapper.Map<EvaluationType, EvaluationTypeModel>(model);
        }

        /// <summary>
        /// Returns the employee codes linked to the type through EvaluationTypeEmployee rows.
        /// </summary>
        public IList<int> GetEvaluationTypeEmployees(int? evaluationTypeCode)
        {
            var result = _evaluationTypeEmployeeRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Select(p => p.EmployeeCode).ToList();
            return result;
        }

        public IList<EvaluationTypeCategoryModel> GetEvaluationTypeCategories(int? evaluationTypeCode)
        {
            var list = _evaluationTypeCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).ToList();
            return AutoMapper.Mapper.Map<List<EvaluationTypeCategory>, List<EvaluationTypeCategoryModel>>(list);
        }

        /// <summary>
        /// Returns the elements already configured for the type and category, followed by the
        /// category's other elements not yet configured. The extra entries are unsaved models
        /// carrying the element and both codes, so the result lists the category's whole catalogue
        /// with configured entries first.
        /// </summary>
        public IList<EvaluationTypeCategoryElementModel> GetEvaluationTypeCategoryElements(int evaluationTypeCode, int appraisalCategoryCode)
        {
            var list = _evaluationTypeCategoryElementRepository.GetAllIncluding(p => p.AppraisalElement).Where(p => p.AppraisalCategoryCode == appraisalCategoryCode && p.EvaluationTypeCode == evaluationTypeCode).ToList();
            var lst = AutoMapper.Mapper.Map<List<EvaluationTypeCategoryElement>, List<EvaluationTypeCategoryElementModel>>(list);
            var codes = list.Select(x => x.AppraisalElementCode).ToList();

            var elemntLst = _appraisalElementCategoryRepository.GetAllIncluding(p => p.AppraisalElement).Where(p => p.AppraisalCategoryCode == appraisalCategoryCode && !codes.Contains(p.AppraisalElementCode)).Select(p => p.AppraisalElement).ToList();
            var elemntModel = AutoMapper.Mapper.Map<List<AppraisalElement>, List<AppraisalElementModel>>(elemntLst);

            lst.AddRange(elemntModel.Select(p => new EvaluationTypeCategoryElementModel()
            {
                AppraisalElement = p,
                AppraisalElementCode = p.AppraisalElementCode.GetValueOrDefault(),
                AppraisalCategoryCode = appraisalCategoryCode,
                EvaluationTypeCode = evaluationTypeCode
            }));
            return lst;
        }

        /// <summary>
        /// Returns element codes configured for the type across any of the given categories; an
        /// empty list gives an empty result.
        /// </summary>
        public List<int> GetEvaluationTypeCategoryElementCodes(int evaluationTypeCode, List<int> appraisalCategoryCodes)
        {
            return _evaluationTypeCategoryElementRepository.GetAll().Where(p => appraisalCategoryCodes.Contains(p.AppraisalCategoryCode) && p.EvaluationTypeCode == evaluationTypeCode).Select(p => p.AppraisalElementCode).ToList();
        }

        /// <summary>
        /// Replace semantics for one type-and-category pair: every existing row of that pair is
        /// deleted and the list is inserted, and one commit persists both. The pair is read from
        /// the first item, so every item is expected to carry the same category and type codes.
        /// </summary>
        public int SaveEvaluationTypeCategoryElement(List<EvaluationTypeCategoryElementModel> list)
        {

            var appraisalCategoryCode = list?.FirstOrDefault()?.AppraisalCategoryCode;
            var evaluationTypeCode = list?.FirstOrDefault()?.EvaluationTypeCode;
            foreach (var item in _evaluationTypeCategoryElementRepository.Get(p => p.AppraisalCategoryCode == appraisalCategoryCode && p.EvaluationTypeCode == evaluationTypeCode).ToList())
            {
                _evaluationTypeCategoryElementRepository.Delete(item);
            }

            var evaluation = AutoMapper.Mapper.Map<List<EvaluationTypeCategoryElementModel>, List<EvaluationTypeCategoryElement>>(list);
            _evaluationTypeCategoryElementRepository.Insert(evaluation);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Language 2 selects the English category name and any other value selects the Arabic
        /// name, the opposite default to the period methods. The category-type filter looks only at
        /// the first category type linked to a category. A null isCalculated or categoryTypeCode
        /// switches that filter off.
        /// </summary>
        public IList<EvaluationTypeCategoryModel> GetEvaluationTypeCategories(int? evaluationTypeCode, Languages languageId, bool? isCalculated, int? categoryTypeCode)
        {
            return _evaluationTypeCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                .Where(p => isCalculated == null || p.AppraisalCategory.IsCalculated == isCalculated)
                .Where(p => categoryTypeCode == null || p.AppraisalCategory.AppraisalCategoryTypes.FirstOrDefault().CategoryTypeCode == categoryTypeCode)
                .Select(p => new EvaluationTypeCategoryModel
                {
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    AppraisalCategoryName = (int)languageId == 2 ? p.AppraisalCategory.Name : p.AppraisalCategory.Arabic_Name,
                    IsMandatory = p.IsMandatory,
                    Percentage = p.Percentage,
                    WeightCompetency = p.WeightCompetency,
                    WeightKPI = p.WeightKPI,
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                    EvaluationTypeCategoryCode = p.EvaluationTypeCategoryCode,
                    AttendancePointSetupCode = p.AttendancePointSetupCode,
                    IgnoreHierarchyEvaluation = p.IgnoreHierarchyEvaluation
                }).ToList();
        }

        /// <summary>
        /// Categories flagged IgnoreHierarchyEvaluation are kept only when the employee holds a
        /// grant for this type and category, with either supervisor flag. Unflagged categories are
        /// always kept. One extra query runs per flagged category.
        /// </summary>
        public IList<EvaluationTypeCategoryModel> GetCategoryByEvaluationType(int evaluationTypeCode, Languages languageId, int? categoryTypeCode, int employeeCode)
        {
            var categories = _evaluationTypeCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
          .Where(p => categoryTypeCode == null || p.AppraisalCategory.AppraisalCategoryTypes.FirstOrDefault().CategoryTypeCode == categoryTypeCode).Select(p => new EvaluationTypeCategoryModel
          {
              AppraisalCategoryName = (int)languageId == 2 ? p.AppraisalCategory.Name : p.AppraisalCategory.Arabic_Name,
              AppraisalCategoryCode = p.AppraisalCategoryCode,
              IgnoreHierarchyEvaluation = p.IgnoreHierarchyEvaluation
          }).ToList();

            categories.ForEach(x =>
            {
                if (x.IgnoreHierarchyEvaluation)
                {
                    if (!_evaluationTypeAllowedEvaluate.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.AppraisalCategoryCode == x.AppraisalCategoryCode).Where(p => p.EmployeeCode == employeeCode)
                        .Any())
                    {
                        // Reassigning the variable builds a new list and leaves the instance that
                        // ForEach is walking unchanged, so the loop still visits every original
                        // category.
                        categories = categories.Where(w => w.AppraisalCategoryCode != x.AppraisalCategoryCode).ToList();
                    }
                }
            });

            return categories;
        }


        /// <summary>
        /// Returns categories of the type that have the Competency category type and are not
        /// calculated.
        /// </summary>
        public IList<EvaluationTypeCategoryModel> GetEvaluationTypePresidentCategories(int? evaluationTypeCode, Languages languageId)
        {
            return _evaluationTypeCategoryRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                .Where(p => p.AppraisalCategory.AppraisalCategoryTypes.Any(x => x.CategoryTypeCode == (int)CategoryType.Competency))
                .Where(p => p.AppraisalCategory.IsCalculated == false)
                .Select(p => new EvaluationTypeCategoryModel
                {
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    AppraisalCategoryName = (int)languageId == 2 ? p.AppraisalCategory.Name : p.AppraisalCategory.Arabic_Name,
                    IsMandatory = p.IsMandatory,
                    Percentage = p.Percentage,
                    WeightCompetency = p.WeightCompetency,
                    WeightKPI = p.WeightKPI,
                    AppraisalCategoryCode = p.AppraisalCategoryCode,
                    EvaluationTypeCategoryCode = p.EvaluationTypeCategoryCode,
                    AttendancePointSetupCode = p.AttendancePointSetupCode,
                    IgnoreHierarchyEvaluation = p.IgnoreHierarchyEvaluation
                }).ToList();

        }

        /// <summary>
        /// True when the employee holds at least one grant for the type, for any of the given
        /// categories, with the matching supervisor flag.
        /// </summary>
        public bool EmployeeIsAllowedEvaluate(int evaluationTypeCode, List<int> appraisalCategoryCodes, int employeeCode, bool isSupervisor)
        {
            return _evaluationTypeAllowedEvaluate.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Where(p => appraisalCategoryCodes.Contains(p.AppraisalCategoryCode)).Where(p => p.IsSupervisor == isSupervisor).Where(p => p.EmployeeCode == employeeCode).Any();
        }

        /// <summary>
        /// isSupervisor defaults to false, so a call that omits it lists only non-supervisor
        /// grants.
        /// </summary>
        public IList<EvaluationTypeAllowedEvaluateModel> GetEmployeeAllowedEvaluate(int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor = false)
        {
            return _evaluationTypeAllowedEvaluate.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.AppraisalCategoryCode == appraisalCategoryCode)
                .Where(p => p.IsSupervisor == isSupervisor).Select(p => new EvaluationTypeAllowedEvaluateModel
                {
                    EvaluationTypeCode = p.EvaluationTypeCode,
                    EmployeeCode = p.EmployeeCode,
                    AppraisalCategoryCode = p.AppraisalCategoryCode
                }).ToList();
        }

        /// <summary>
        /// Like GetEmployeeAllowedEvaluate but without the supervisor filter, so grants with either
        /// flag are returned.
        /// </summary>
        public IList<EvaluationTypeAllowedEvaluateModel> GetEmployeeAllowedEvaluateAndSupervisor(int evaluationTypeCode, int appraisalCategoryCode)
        {
            return _evaluationTypeAllowedEvaluate.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Where(p => p.AppraisalCategoryCode == appraisalCategoryCode).Select(p => new EvaluationTypeAllowedEvaluateModel
            {
                EvaluationTypeCode = p.EvaluationTypeCode,
                EmployeeCode = p.EmployeeCode,
                AppraisalCategoryCode = p.AppraisalCategoryCode
            }).ToList();
        }

        /// <summary>
        /// Returns the repeat-date rows of one date type for the evaluation type, in database
        /// order, as written by SaveEvaluationRepeatDates.
        /// </summary>
        public List<EvaluationRepeatDatesModel> GetEvaluationRepeatDates(int evaluationTypeCode, int dateType)
        {
            var result = _evaluationRepeatDatesRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.DateType == dateType).ToList();
            return AutoMapper.Mapper.Map<List<EvaluationRepeatDates>, List<EvaluationRepeatDatesModel>>(result);
        }

        /// <summary>
        /// Inserts every entry as given, without checking for existing rows, and returns the commit
        /// result.
        /// </summary>
        public int SaveEmployeeAllowedEvaluate(List<EvaluationTypeAllowedEvaluateModel> lstEmployeeAllowedEvaluate)
        {
            var domainmodel = AutoMapper.Mapper.Map<IList<EvaluationTypeAllowedEvaluateModel>, IList<EvaluationTypeAllowedEvaluate>>
                (lstEmployeeAllowedEvaluate);

            _evaluationTypeAllowedEvaluate.Insert(domainmodel);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Finds the grant identified by employee, type, category and supervisor flag and maps the
        /// first match.
        /// </summary>
        public EvaluationTypeAllowedEvaluateModel GetEvaluationTypeAllowedEvaluate(int employeeCode, int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor)
        {
            var domainmodel =
                _evaluationTypeAllowedEvaluate.GetAll()
                    .FirstOrDefault(p => p.AppraisalCategoryCode == appraisalCategoryCode && p.IsSupervisor == isSupervisor && p.EvaluationTypeCode == evaluationTypeCode && p.EmployeeCode == employeeCode);
            return AutoMapper.Mapper.Map<EvaluationTypeAllowedEvaluate, EvaluationTypeAllowedEvaluateModel>(domainmodel);
        }

        /// <summary>
        /// Deletes every grant row matching the four keys, then commits.
        /// </summary>
        public int RemoveAllowedEmployeeEvaluation(int employeeCode, int evaluationTypeCode, int appraisalCategoryCode, bool isSupervisor)
        {
            _evaluationTypeAllowedEvaluate.Delete(p => p.EvaluationTypeCode == evaluationTypeCode && p.IsSupervisor == isSupervisor && p.AppraisalCategoryCode == appraisalCategoryCode && p.EmployeeCode == employeeCode);
            return _appraisalUoW.Commit();
        }

        /// <summary>
        /// Reads MinOptionalCategoriesDepartment from the stored type.
        /// </summary>
        public int GetMinOptional(int evaluationTypeCode)
        {
            var evaluationType = _evaluationTypeRepository.GetById(evaluationTypeCode);
            return evaluationType.MinOptionalCategoriesDepartment;
        }

        /// <summary>
        /// Builds the same range search that GetEvaluationTypNotSpecificEmployees uses, adds the
        /// comma-separated code lists, and returns the matching employee codes rather than
        /// departments.
        /// </summary>
        public List<int> GetEmployeeCodesNotSpecificEmployees(EvaluationTypeModel evaluationType, string connection)
        {
            var search = new EvaluationEmployeeSrch()
            {
                FromLocationCode = evaluationType.FromLocationCode,
                ToLocationCode = evaluationType.ToLocationCode,
                FromDivisionCode = evaluationType.FromDivisionCode,
                ToDivisionCode = evaluationType.ToDivisionCode,
                FromDepartmentCode = evaluationType.FromDepartmentCode,
                ToDepartmentCode = evaluationType.ToDepartmentCode,
                FromSectionCode = evaluationType.FromSectionCode,
                ToSectionCode = evaluationType.ToSectionCode,
                FromPositionCode = evaluationType.FromPositionCode,
                ToPositionCode = evaluationType.ToPositionCode,
                FromLevelCode = evaluationType.FromLevelCode,
                ToLevelCode = evaluationType.ToLevelCode,
                FromHiringDate = evaluationType.FromHiringDate,
                ToHiringDate = evaluationType.ToHiringDate,
                FromContractDate = evaluationType.FromContractDate,
                ToContractDate = evaluationType.ToContractDate,
                FromProbationDate = evaluationType.FromProbationDate,
                ToProbationDate = evaluationType.ToProbationDate
                ,
                LocationCodes = evaluationType.LocationCodes,
                DivisionCodes = evaluationType.DivisionCodes,
                DepartmentCodes = evaluationType.DepartmentCodes,
                SectionCodes = evaluationType.SectionCodes,
                PositionCodes = evaluationType.PositionCodes,
                LevelCodes = evaluationType.LevelCodes,
                IsActiveOnly = evaluationType.IsActiveOnly
            };
            return GetEmployeeCodeLstFromNotSpecificEmployees(search, connection);
        }

        /// <summary>
        /// Bounds are inclusive, so a current date equal to the start or end counts as inside the
        /// period. A current date before the start also returns true. So does a period without
        /// dates, because comparing a null nullable date yields false.
        /// </summary>
        public bool CheckEvaluationPeriodIsExpired(int evaluationPeriodCode, DateTime currentDate)
        {
            var model = GetEvaluationPeriodById(evaluationPeriodCode);
            if (model.PeriodFromDate <= currentDate && model.PeriodToDate >= currentDate)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Each organisational dimension matches when its range OR its comma-separated code list
        /// matches. A dimension with neither a range nor a list does not filter; an unset range or
        /// a null list never matches on its own. The date ranges are
        /// always ANDed.
        /// </summary>
        private List<int> GetEmployeeCodeLstFromNotSpecificEmployees(EvaluationEmployeeSrch search, string connection)
        {
            // Runs one query per call on a connection opened from the caller's connection string
            // and disposed at the end.
            var list = new List<int>();
            using (IDbConnection db = new SqlConnection(connection))
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Select EmployeeCode ");
                sb.AppendLine("from Employees as emp ");
                // Example for locations: take FromLocationCode 10, no upper bound and
                // LocationCodes "3". An employee at location 3 matches through the list, one at 12
                // matches through the range, and one at 5 matches neither.
                sb.AppendLine("where ((@FromLocationCode is null and @ToLocationCode is null and @LocationCodes is null) or ((@FromLocationCode is not null or @ToLocationCode is not null) and (@FromLocationCode is null or  LocationCode >= @FromLocationCode) ");
                sb.AppendLine("and (@ToLocationCode is null or  LocationCode <= @ToLocationCode))" +
                     "or (@LocationCodes is not null   and  LocationCode  IN(SELECT val FROM dbo.f_split(@LocationCodes, ','))))");
                // Range checks cast the stored code to int, while list checks compare the stored
                // code with the split values as they are.
                sb.AppendLine("and ((@FromDivisionCode is null and @ToDivisionCode is null and @DivisionCodes is null) or ((@FromDivisionCode is not null or @ToDivisionCode is not null) and (@FromDivisionCode is null or  CAST(DivisionCode AS int) >= @FromDivisionCode) ");
                sb.AppendLine("and (@ToDivisionCode is null or  CAST(DivisionCode AS int) <= @ToDivisionCode))" +
                    "or (@DivisionCodes is not null   and  DivisionCode  IN(SELECT val FROM dbo.f_split(@DivisionCodes, ','))))");
                sb.AppendLine("and ((@FromDepartmentCode is null and @ToDepartmentCode is null and @DepartmentCodes is null) or ((@FromDepartmentCode is not null or @ToDepartmentCode is not null) and (@FromDepartmentCode is null or  CAST(DepartmentCode AS int) >= @FromDepartmentCode) ");
                sb.AppendLine("and (@ToDepartmentCode is null or  CAST(DepartmentCode AS int) <= @ToDepartmentCode))" +
                    "or (@DepartmentCodes is not null and  DepartmentCode  IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ','))))");
                sb.AppendLine("and ((@FromSectionCode is null and @ToSectionCode is null and @SectionCodes is null) or ((@FromSectionCode is not null or @ToSectionCode is not null) and (@FromSectionCode is null or  CAST(SectionCode AS int) >= @FromSectionCode) ");
                sb.AppendLine("and (@ToSectionCode is null or  CAST(SectionCode AS int) <= @ToSectionCode))" +
                    "or (@SectionCodes is not null   and  SectionCode  IN(SELECT val FROM dbo.f_split(@SectionCodes, ','))))");
                sb.AppendLine("and ((@FromPositionCode is null and @ToPositionCode is null and @PositionCodes is null) or ((@FromPositionCode is not null or @ToPositionCode is not null) and (@FromPositionCode is null or  CAST(PositionCode AS int) >= @FromPositionCode) ");
                sb.AppendLine("and (@ToPositionCode is null or  CAST(PositionCode AS int) <= @ToPositionCode))" +
                    "or (@PositionCodes is not null   and  PositionCode  IN(SELECT val FROM dbo.f_split(@PositionCodes, ','))) )");
                sb.AppendLine("and ((@FromLevelCode is null and @ToLevelCode is null and @LevelCodes is null) or ((@FromLevelCode is not null or @ToLevelCode is not null) and (@FromLevelCode is null or  LevelCode  >= @FromLevelCode) ");
                sb.AppendLine("and (@ToLevelCode is null or  LevelCode  <= @ToLevelCode))" +
                    "or (@LevelCodes is not null     and  LevelCode  IN(SELECT val FROM dbo.f_split(@LevelCodes, ','))) )");
                // The date bounds are independent of the organisational clauses, and each null
                // bound leaves that side open.
                sb.AppendLine("and (@FromHiringDate is null or  HiringDate  >= @FromHiringDate) ");
                sb.AppendLine("and (@ToHiringDate is null or  HiringDate  <= @ToHiringDate)");
                sb.AppendLine("and (@FromContractDate is null or  ContractDate  >= @FromContractDate) ");
                sb.AppendLine("and (@ToContractDate is null or  ContractDate  <= @ToContractDate)");
                sb.AppendLine("and (@FromProbationDate is null or  ProbationDate  >= @FromProbationDate) ");
                sb.AppendLine("and (@ToProbationDate is null or  ProbationDate  <= @ToProbationDate)");
                // As in the department query, Active = 1 is required only when IsActiveOnly is
                // set.
                if (search.IsActiveOnly)
                {
                    sb.AppendLine("and (Active  = 1)");
                }
                // The list parameters are passed as strings and split on commas by dbo.f_split
                // inside the database. Their property names must match the @ names in the SQL.
                var result = db.Query<int>(sb.ToString(), new
                {
                    search.FromLocationCode,
                    search.ToLocationCode,
                    search.FromDivisionCode,
                    search.ToDivisionCode,
                    search.FromDepartmentCode,
                    search.ToDepartmentCode,
                    search.FromSectionCode,
                    search.ToSectionCode,
                    search.FromPositionCode,
                    search.ToPositionCode,
                    search.FromLevelCode,
                    search.ToLevelCode,
                    search.FromHiringDate,
                    search.ToHiringDate,
                    search.FromContractDate,
                    search.ToContractDate,
                    search.FromProbationDate,
                    search.ToProbationDate,
                    search.LocationCodes,
                    search.DivisionCodes,
                    search.DepartmentCodes,
                    search.SectionCodes,
                    search.PositionCodes,
                    search.LevelCodes
                }).ToList();
                list.AddRange(result);
            }
            return list;
        }

        /// <summary>
        /// Returns the codes of all periods of the type. SaveEvaluationPeriods passes them for
        /// removal before rebuilding.
        /// </summary>
        public List<int> GetEvaluationPeriodIdz(int? evaluationTypeCode)
        {
            var lst = _evaluationPeriodRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Select(p => p.EvaluationPeriodCode).ToList();
            return lst;
        }

        /// <summary>
        /// Returns the codes of all repeat-date rows of the type, which SaveEvaluationPeriods
        /// removes before rebuilding.
        /// </summary>
        public List<int> GetEvaluationRepeatDatesIdz(int? evaluationTypeCode)
        {
            var lst = _evaluationRepeatDatesRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode).Select(p => p.EvaluationRepeatDateCode).ToList();
            return lst;
        }

        /// <summary>
        /// Copies a type into another year together with the children it loads: periods, repeat
        /// dates, department links, employees, grants, categories, setup and category elements.
        /// Every date is shifted by the year difference, keys are zeroed so Add inserts new rows,
        /// and period statuses restart at 0. Returns the commit result, not the new type's code.
        /// </summary>
        public int CopyEvaluationType(int id, int year, int userCode)
        {
            var model = AutoMapper.Mapper.Map<EvaluationType, EvaluationTypeModel>(_evaluationTypeRepository.GetAllIncluding(
                p => p.EvaluationPeriods, p => p.EvaluationRepeatDates, p => p.DepartmentsEvaluation, p => p.EvaluationTypeEmployees, p => p.EvaluationTypeAllowedEvaluate
                , p => p.EvaluationTypeCategories, p => p.EvaluationTypeSetup, p => p.EvaluationTypeCategoryElements).Single(p => p.EvaluationTypeCode == id));

            // Copying into a year two later adds two years to every date; an earlier target year
            // gives a negative shift. AddYears turns 29 February into 28 February when the target
            // year is not a leap year.
            var numberOfAddYear = year - model.EvaluationYear;
            model.EvaluationYear = year;
            model.EvaluationTypeCode = 0;
            // The setup's key is reset as well, so it is inserted with the new type.
            model.EvaluationTypeSetup.EvaluationTypeCode = 0;
            model.CreationDate = DateTime.Now.Date;
            model.CreationDateHijri = DateTimeUtilities.ConvertDateToHijri(DateTime.Now.Date, 0);
            // A To date is shifted together with its From date; a missing To date becomes
            // DateTime.MinValue shifted by the same years.
            if (model.FromHiringDate.HasValue)
            {
                model.FromHiringDate = model.FromHiringDate.GetValueOrDefault().AddYears(numberOfAddYear);
                model.ToHiringDate = model.ToHiringDate.GetValueOrDefault().AddYears(numberOfAddYear);
            }
            if (model.FromContractDate.HasValue)
            {
                model.FromContractDate = model.FromContractDate.GetValueOrDefault().AddYears(numberOfAddYear);
                model.ToContractDate = model.ToContractDate.GetValueOrDefault().AddYears(numberOfAddYear);

            }
            if (model.FromProbationDate.HasValue)
            {
                model.FromProbationDate = model.FromProbationDate.GetValueOrDefault().AddYears(numberOfAddYear);
                model.ToProbationDate = model.ToProbationDate.GetValueOrDefault().AddYears(numberOfAddYear);
            }
            model.CreatedBy = userCode;
            // Hijri strings are recomputed from the shifted Gregorian dates rather than shifted
            // themselves.
            foreach (var item in model.EvaluationPeriods)
            {
                item.PeriodFromDate = item.PeriodFromDate.GetValueOrDefault().AddYears(numberOfAddYear);
                item.PeriodFromDateHijri = DateTimeUtilities.ConvertDateToHijri(item.PeriodFromDate.GetValueOrDefault(), 0);
                item.PeriodToDate = item.PeriodToDate.GetValueOrDefault().AddYears(numberOfAddYear);
                item.PeriodToDateHijri = DateTimeUtilities.ConvertDateToHijri(item.PeriodToDate.GetValueOrDefault(), 0);
                item.EvaluationTypeCode = 0;
                item.Status = 0;
                if (item.StartNotificationDate.HasValue)
                {
                    item.StartNotificationDate = item.StartNotificationDate.GetValueOrDefault().AddYears(numberOfAddYear);
                }
                item.RepetitionRate = item.RepetitionRate;
                var evaluationPeriodCode = item.EvaluationPeriodCode.GetValueOrDefault();
                // Each period's months are read from the month repository, one query per period,
                // since the include list does not load them. Only the year moves; month numbers
                // stay as they are.
                var lst = AutoMapper.Mapper.Map<List<EvaluationPeriodMonth>, List<EvaluationPeriodMonthModel>>(_evaluationPeriodMonthRepository.GetAll().Where(p => p.EvaluationPeriodCode == evaluationPeriodCode).ToList());
                lst.ForEach(p => p.Year = p.Year + numberOfAddYear);
                item.EvaluationPeriodMonths = lst;
            }
            // Repeat dates keep their step numbers and date types; only their dates and type code
            // change.
            foreach (var item in model.EvaluationRepeatDates)
            {
                item.FromDate = item.FromDate.AddYears(numberOfAddYear);
                item.ToDate = item.ToDate.AddYears(numberOfAddYear);
                item.EvaluationTypeCode = 0;
            }
            // The shifted model is mapped back to an entity graph, staged through the domain
            // service, and persisted by the single Commit.
            var evaluationType = AutoMapper.Mapper.Map<EvaluationTypeModel, EvaluationType>(model);

            _evaluationTypeService.Add(evaluationType);
            return _appraisalUoW.Commit();
        }
        #endregion        

        #endregion
    }
}
