/*
 * Serves the appraisal screens that handle an employee's evaluation elements. Each header row ties
 * one employee to an evaluation type and period, and holds a detail list and a final-detail list.
 * Reads either map entities to models through AutoMapper or project straight into models inside
 * the query, choosing Arabic or English names from the language argument. Writes are queued
 * through the domain service or the repositories and reach the database only when the shared unit
 * of work is committed, so each write method ends with Commit. Users to notify are read separately
 * with Dapper over a connection string the caller passes in.
 */
namespace BLL.Appraisal.AppServices
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Transactions;

    using AutoMapper;

    using BLL.Base;

    using Dapper;

    using Domain.Appraisal;
    using Domain.Appraisal.DomainModels;
    using Domain.Appraisal.Services;

    using Models.Appraisal;
    using Models.Base;
    using Models.Common;

    using DALTATOArchitectureBase.Domain.Repositories;
    using DALTATOArchitectureBase.ExtensionMethods;
    using DALTATOArchitectureBase.Paging;

    using Employee = Domain.Appraisal.DomainModels.Employee;

    #endregion

    public class EvaluationTypeEmployeeElementAppService : IEvaluationTypeEmployeeElementAppService
    {
        #region Fields

        /// <summary>
        /// Unit of work shared by every write in this class: deletes and edits queued on the
        /// repositories or the domain service stay pending until Commit is called here, and
        /// Commit's integer result is what the write methods hand back.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;

        /// <summary>
        /// Domain service that applies Add, Edit and EditElementFinalDetail to the header entity;
        /// the changes still need a Commit on the unit of work afterwards.
        /// </summary>
        private readonly IEvaluationTypeEmployeeElementDomainService _evaluationTypeEmployeeElementService;

        /// <summary>
        /// Header rows, one per employee, evaluation type and period; the two detail repositories
        /// below hold child rows keyed by this header's code.
        /// </summary>
        private readonly IRepository<EvaluationTypeEmployeeElement> _evaluationTypeEmployeeElementRepository;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategoryRepository;
        private readonly IRepository<EvaluationTypeEmployeeElementDetail> _evaluationTypeEmployeeElementDetailRepository;
        private readonly IRepository<EvaluationTypeEmployeeElementFinalDetail> _evaluationTypeEmployeeElementFinalDetailRepository;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly IRepository<EvaluationTypeElementCategoryDetail> _evaluationTypeElementCategoryDetailRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<EvaluationType> _evaluationTypeRepository;
        private readonly IRepository<EvaluationTypeElementCategory> _evaluationTypeElementCategoryRepository;
        private readonly IRepository<NotifEvaluationStage> _notifEvaluationStageRepository;


        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// All collaborators are injected and only stored; nothing is queried until a method is
        /// called.
        /// </summary>
        public EvaluationTypeEmployeeElementAppService(
            IAppraisalUoW appraisalUoW,
            IEvaluationTypeEmployeeElementDomainService evaluationTypeEmployeeElementService,
            IRepository<EvaluationTypeEmployeeElement> evaluationTypeEmployeeElementRepository,
            IRepository<EvaluationTypeCategory> evaluationTypeCategoryRepository,
            IRepository<EvaluationTypeEmployeeElementDetail> evaluationTypeEmployeeElementDetailRepository,
            IRepository<EvaluationTypeEmployeeElementFinalDetail> evaluationTypeEmployeeElementFinalDetailRepository,
            IRepository<EmployeeEvaluation> employeeEvaluationRepository,
            IRepository<EvaluationTypeElementCategoryDetail> evaluationTypeElementCategoryDetailRepository,
            IRepository<Employee> employeeRepository,
            IRepository<EvaluationType> evaluationTypeRepository,
            IRepository<EvaluationTypeElementCategory> evaluationTypeElementCategoryRepository,
            IRepository<NotifEvaluationStage> notifEvaluationStageRepository)
        {
            this._appraisalUoW = appraisalUoW;

            this._evaluationTypeEmployeeElementService = evaluationTypeEmployeeElementService;

            this._evaluationTypeEmployeeElementRepository = evaluationTypeEmployeeElementRepository;
            this._evaluationTypeEmployeeElementDetailRepository = evaluationTypeEmployeeElementDetailRepository;
            this._evaluationTypeEmployeeElementFinalDetailRepository = evaluationTypeEmployeeElementFinalDetailRepository;
            this._evaluationTypeCategoryRepository = evaluationTypeCategoryRepository;
            this._employeeEvaluationRepository = employeeEvaluationRepository;
            this._evaluationTypeElementCategoryDetailRepository = evaluationTypeElementCategoryDetailRepository;
            this._employeeRepository = employeeRepository;
            _evaluationTypeRepository = evaluationTypeRepository;
            _evaluationTypeElementCategoryRepository = evaluationTypeElementCategoryRepository;
            _notifEvaluationStageRepository = notifEvaluationStageRepository;
        }

        #endregion


        #region Public Methods and Operators

        public List<NotifEvaluationStageModel> GetAllNotifEvaluationStage()
        {
            return Mapper.Map<List<NotifEvaluationStage>, List<NotifEvaluationStageModel>>(_notifEvaluationStageRepository.GetAll().ToList());
        }

        public NotifEvaluationStageModel GetNotifEvaluationStageById(int id)
        {
            // Looks up a stage by NotifEvaluationStageCode rather than by primary key and maps the
            // first match.
            return Mapper.Map<NotifEvaluationStage, NotifEvaluationStageModel>(this._notifEvaluationStageRepository.Get(p => p.NotifEvaluationStageCode == id).FirstOrDefault());
        }

        public EvaluationTypeEmployeeElementModel GetById(int id)
        {
            // Eager-loads both child collections so the mapped model carries the header's details
            // and final details together.
            return Mapper.Map<EvaluationTypeEmployeeElement, EvaluationTypeEmployeeElementModel>(
                this._evaluationTypeEmployeeElementRepository.Get(
                    p => p.EvaluationTypeEmployeeElementCode == id, 
                    p=> p.EvaluationTypeEmployeeElementDetails, 
                    predicate=> predicate.EvaluationTypeEmployeeElementFinalDetails)
                    .FirstOrDefault());
        }

        public PagingResult<EvaluationTypeEmployeeElementModel> GetAll(Languages languageId, EvaluationTypeEmployeeSearch search, PagingRequest pagingRequest)
        {
            // The base filter depends on isFromFinal: when set, only headers already sent to the
            // manager are kept, for any employee; otherwise only the searched employee's headers
            // are kept.
            var query = this._evaluationTypeEmployeeElementRepository.GetAll().WhereIf(search.isFromFinal, p => p.IsSentToManger).WhereIf(!search.isFromFinal, p => p.EmployeeCode == search.EmployeeId);
            // A non-empty quick-search text replaces the field filters below; otherwise each of
            // type, period and employee filters only when it has a value.
            if (search != null && search.IsQuickSearch && !string.IsNullOrEmpty(search.SrchQuickSearch))
            {
                query = this.ApplayQuickSearch(search, query);
            }
            else
            {
                query = query.WhereIf(search.EvaluationTypeCode.HasValue, p => p.EvaluationTypeCode == search.EvaluationTypeCode)
                    .WhereIf(search.EvaluationPeriodCode.HasValue, p => p.EvaluationPeriodCode == search.EvaluationPeriodCode)
                    .WhereIf(search.EmployeeId.HasValue, p => p.EmployeeCode == search.EmployeeId);
            }

            // Left as an unexecuted query so the employee-name lookup inside the projection
            // becomes part of the same database query.
            var employees = this._employeeRepository.GetAll();
            // Each row's EmployeeName is the Arabic or English name of the matching employee, or
            // an empty string when no employee has that code; paging is applied by ToPagingResult
            // after the projection.
            var result=query.Select(
                p => new EvaluationTypeEmployeeElementModel()
                         {
                             EvaluationTypeEmployeeElementCode = p.EvaluationTypeEmployeeElementCode,
                             EvaluationTypeCode = p.EvaluationTypeCode,
                             EvaluationTypeName = languageId == Languages.Arabic ? p.EvaluationType.Arabic_Name : p.EvaluationType.Name,
                             NumDaysAllowedForEmpOpinionEvaluation = p.EvaluationType.EvaluationTypeSetup.NumDaysAllowedForEmpOpinionEvaluation,
                             PeriodFromDate = p.EvaluationPeriod.PeriodFromDate,
                             PeriodToDate = p.EvaluationPeriod.PeriodToDate,
                             IsSentToManger = p.IsSentToManger,
                             IsFinalSentToEmployee = p.IsFinalSentToEmployee,
                             SendToMangerDate = p.SendToMangerDate,
                             FinalSentToEmployeeDate = p.FinalSentToEmployeeDate,
                             ApprovedByTypeCode = p.ApprovedByTypeCode,
                             EmployeeCode = p.EmployeeCode,
                             IsEvaluated = p.IsEvaluated,
                             EvaluatedDate = p.EvaluatedDate,
                             IsFinalEvaluated = p.IsFinalEvaluated,
                             EvaluateApprovedByTypeCode = p.EvaluateApprovedByTypeCode,
                             EmployeeName = employees.Any(x => x.EmployeeCode == p.EmployeeCode) ? languageId == Languages.Arabic ? employees.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode).Arabic_Name
                                                    : employees.FirstOrDefault(x => x.EmployeeCode == p.EmployeeCode).Name : ""
                         }).ToPagingResult(pagingRequest);
            return result;
        }

        /// <summary>
        /// Matches rows whose evaluation type Name contains the text, whose employee code written
        /// as a string equals the text exactly, or whose period start or end date, stripped of its
        /// time, equals the text parsed as a date.
        /// </summary>
        private IQueryable<EvaluationTypeEmployeeElement> ApplayQuickSearch(QuickSearchModel search, IQueryable<EvaluationTypeEmployeeElement> query)
        {
            // For example "15" matches employee code 15 and any type name containing "15"; text
            // that parses as a date can also match a period boundary on that day.
            DateTime? dateNewFromat = CommonFunctions.TryParseStringToDate(search.SrchQuickSearch);
                // DbFunctions.TruncateTime runs in SQL, so a period date stored with a time part
                // still equals the parsed date.
                query = query.Where(p=> p.EvaluationType.Name.Contains(search.SrchQuickSearch)
                    || p.EmployeeCode.ToString() == search.SrchQuickSearch
                    || System.Data.Entity.DbFunctions.TruncateTime(p.EvaluationPeriod.PeriodFromDate) == dateNewFromat
                    || System.Data.Entity.DbFunctions.TruncateTime(p.EvaluationPeriod.PeriodToDate) == dateNewFromat);
            return query;
        }

        /// <summary>
        /// Returns true when another header already exists for the same employee, type and period;
        /// the record being edited is left out by its own code, so saving an existing record does
        /// not count as a duplicate of itself.
        /// </summary>
        public bool CheckEvaluationTypeExistWithPeriod(EvaluationTypeEmployeeElementModel model)
        {
            return _evaluationTypeEmployeeElementRepository
                .GetAll()
                .Where(p => p.EvaluationTypeCode == model.EvaluationTypeCode && p.EvaluationPeriodCode == model.EvaluationPeriodCode)
                .Where(p => p.EvaluationTypeEmployeeElementCode != model.EvaluationTypeEmployeeElementCode)
                .Where(p => p.EmployeeCode == model.EmployeeCode)
                .Any();
        }

        /// <summary>
        /// Returns true only while today is still before the deadline for employee opinions on
        /// elements: the date the element categories for this type and period were sent to
        /// employees, plus the type setup's allowed number of days.
        /// </summary>
        public bool CheckEmpCanAddOpinionEvaluationElement(int evaluationTypeCode, int evaluationPeriodCode)
        {
            // A null allowed-days setting counts as 0 days through GetValueOrDefault.
            var numOfDay =
                this._evaluationTypeRepository.GetAll()
                    .Include(x => x.EvaluationTypeSetup)
                    .Where(x => x.EvaluationTypeCode == evaluationTypeCode)
                    .FirstOrDefault()
                    .EvaluationTypeSetup.NumDaysAllowedForEmpOpinionEvaluationElements.GetValueOrDefault();
          
            // Takes the SendToEmployeeDate of the first element-category row for this type and
            // period that is marked as sent to employees.
            var dateTo =
                this._evaluationTypeElementCategoryRepository.GetAll()
                    .Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode)
                    .Where(p=> p.IsSentToEmployees)
                    .Select(p => p.SendToEmployeeDate)
                    .FirstOrDefault();
            // With no sent row the date is null and becomes DateTime.MinValue, so the deadline
            // falls far in the past and the method returns false.
            DateTime d2 = dateTo.GetValueOrDefault();
            d2 = d2.AddDays(numOfDay);
            // Example: sent on 1 March at 14:00 with 5 allowed days gives 6 March; on 5 March the
            // result is true, and from 6 March it is false.
            var resultDate = d2.Date;
            if (resultDate <= DateTime.Now.Date)
            {
               return false;
            }
            else
            {
              return  true;
            }
        }

        /// <summary>
        /// Adds a new header when the model has no code and edits the existing one otherwise, then
        /// commits and writes the saved code back onto the model.
        /// </summary>
        public int Save(EvaluationTypeEmployeeElementModel model)
        {
            var evaluationTypeEmployeeElement = Mapper.Map<EvaluationTypeEmployeeElementModel, EvaluationTypeEmployeeElement>(model);
            int isSaved = 0;
            if (model.EvaluationTypeEmployeeElementCode.HasValue)
            {
                this._evaluationTypeEmployeeElementService.Edit(evaluationTypeEmployeeElement);
                isSaved = this._appraisalUoW.Commit();
                // An edit whose Commit returns 0 is reported as 1, so callers testing for a
                // non-zero result treat an edit with no changed values as saved; the add path
                // passes Commit's result through unchanged.
                if (isSaved == 0)
                {
                    isSaved = 1;
                }
            }
            else
            {
                this._evaluationTypeEmployeeElementService.Add(evaluationTypeEmployeeElement);
                isSaved = this._appraisalUoW.Commit();
            }

            // After Commit on the add path the entity carries its new code, which is copied back
            // so the caller can go on working with the saved record.
            model.EvaluationTypeEmployeeElementCode = evaluationTypeEmployeeElement.EvaluationTypeEmployeeElementCode;
            return isSaved;
        }

        public int Remove(int id)
        {
            // delete details
            this._evaluationTypeEmployeeElementDetailRepository.Delete(p => p.EvaluationTypeEmployeeElementCode == id);
            // Both child lists are queued for deletion before the header itself, and all three
            // deletions go to the database in the single Commit below.
            this._evaluationTypeEmployeeElementFinalDetailRepository.Delete(p => p.EvaluationTypeEmployeeElementCode == id);
            this._evaluationTypeEmployeeElementRepository.Delete(id);
            return this._appraisalUoW.Commit();
        }

        /// <summary>
        /// Lists the appraisal element codes already chosen in the detail rows of the header for
        /// the searched type, period and employee.
        /// </summary>
        public List<int> GetEmployeeElementDetailLst(EvaluationTypeEmployeeSearch search)
        {
            return
                this.
                    _evaluationTypeEmployeeElementDetailRepository.GetAll()
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationTypeCode == search.EvaluationTypeCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationPeriodCode == search.EvaluationPeriodCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EmployeeCode == search.EmployeeId)
                    .Select(P => P.AppraisalElementCode)
                    .ToList();
        }

        /// <summary>
        /// True when some detail row for this element is not approved and belongs to a header whose
        /// ApprovedByTypeCode is 2 and that has no ApprovedByUserCode yet.
        /// </summary>
        public bool GetCheckApraisalElementNotApproved(int appraisalElementCode)
        {
            return
                this._evaluationTypeEmployeeElementDetailRepository.GetAll()
                    .Where(p => p.EvaluationTypeEmployeeElement.ApprovedByTypeCode == 2)
                    .Where(p => p.EvaluationTypeEmployeeElement.ApprovedByUserCode == null)
                    .Where(x => x.AppraisalElementCode == appraisalElementCode && x.IsApproved == false)
                    .Any();
        }

        /// <summary>
        /// Projects in SQL the detail rows of the header whose code is search.Id, with category,
        /// element name and description in the requested language and the target value taken from
        /// the element.
        /// </summary>
        public List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementDetail(Languages languageId, EvaluationTypeEmployeeSearch search)
        {
            return
                this._evaluationTypeEmployeeElementDetailRepository.GetAll()
                    .Where(p => p.EvaluationTypeEmployeeElementCode == search.Id)
                    .Select(
                        P =>
                        new EvaluationTypeEmployeeElementDetailModel
                            {
                                AppraisalCategoryCode = P.AppraisalCategoryCode,
                                AppraisalElementCode = P.AppraisalElementCode,
                                CategoryName = languageId == Languages.Arabic ? P.AppraisalCategory.Arabic_Name : P.AppraisalCategory.Name,
                                ElementName =  languageId == Languages.Arabic ? P.AppraisalElement.Arabic_Name : P.AppraisalElement.Name,
                                ElementDescription = languageId == Languages.Arabic ? P.AppraisalElement.DescriptionAr : P.AppraisalElement.DescriptionEn,
                                TargetValue = P.AppraisalElement.TargetValue,
                                Comment = P.Comment,
                                IsApproved = P.IsApproved
                            })
                    .ToList();
        }

        /// <summary>
        /// Same shape as the detail projection but read from the final-detail rows, adding actual
        /// and new actual values; IsApproved is always set to false here.
        /// </summary>
        public List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementFinalDetailLst(Languages languageId, EvaluationTypeEmployeeSearch search)
        {
            return
                this._evaluationTypeEmployeeElementFinalDetailRepository.GetAll()
                   .Where(p => p.EvaluationTypeEmployeeElementCode == search.Id)
                   .Select(
                        P =>
                        new EvaluationTypeEmployeeElementDetailModel
                        {
                            AppraisalCategoryCode = P.AppraisalCategoryCode,
                            AppraisalElementCode = P.AppraisalElementCode,
                            CategoryName = languageId == Languages.Arabic ? P.AppraisalCategory.Arabic_Name : P.AppraisalCategory.Name,
                            ElementName = languageId == Languages.Arabic ? P.AppraisalElement.Arabic_Name : P.AppraisalElement.Name,
                            ElementDescription = languageId == Languages.Arabic ? P.AppraisalElement.DescriptionAr : P.AppraisalElement.DescriptionEn,
                            TargetValue = P.AppraisalElement.TargetValue,
                            ActualValue = P.ActualValue,
                            NewActualValue = P.NewActualValue,
                            Comment = P.Comment,
                            IsApproved = false
                        })
                   .ToList();
        }

        /// <summary>
        /// Category codes attached to this evaluation type whose appraisal category is flagged
        /// ForManagers.
        /// </summary>
        public List<int> GetEvaluationCategoryForManager(int evaluationTypeCode)
        {
            return _evaluationTypeCategoryRepository.GetAllIncluding(p => p.AppraisalCategory)
                .Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                .Where(p => p.AppraisalCategory.ForManagers)
                .Select(p => p.AppraisalCategoryCode)
                .ToList();
        }

        /// <summary>
        /// Element codes configured in the element-category details for the searched type and
        /// period, across all employees.
        /// </summary>
        public List<int> GetEvaluationTypeElementCategoryDetailElements(EvaluationTypeEmployeeSearch search)
        {
            return
             _evaluationTypeElementCategoryDetailRepository.GetAll()
              .Where(p => p.EvaluationTypeElementCategory.EvaluationTypeCode == search.EvaluationTypeCode)
              .Where(p => p.EvaluationTypeElementCategory.EvaluationPeriodCode == search.EvaluationPeriodCode)
                .Select(P => P.AppraisalElementCode)
                .ToList();
        }

        /// <summary>
        /// Finds security users linked to every employee that has an evaluation for the given type
        /// and period, querying them with Dapper on a new connection built from the supplied
        /// connection string.
        /// </summary>
        public List<SecurityUserModel> GetNotifiedUsers(string connection, int evaluationTypeCode, int evaluationPeriodCode)
        {
            List<SecurityUserModel> result = new List<SecurityUserModel>();

            try
            {
                // Employee codes come through the repository first, so the raw SQL only has to
                // filter SecurityUser by that list.
                List<int> lstEmployeeCode = _employeeEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode)
                    .Where(p => p.EvaluationPeriodCode == evaluationPeriodCode)
                    .Select(p => p.EmployeeCode).ToList();

                using (var db = new SqlConnection(connection))
                {

                // The joined string, for example "4,9" for codes 4 and 9, serves only to check the
                // list is not empty; the query binds the list itself.
                string resultEmpCode = string.Join<int>(",", lstEmployeeCode.ToList());

                if (!string.IsNullOrEmpty(resultEmpCode))
                {
                    // Dapper expands a list parameter after "in" into one parameter per code, so
                    // the codes are passed as values rather than pasted into the SQL text.
                    result = db.Query<SecurityUserModel>("select SecurityUserCode, Name ,Arabic_Name,Email,RecieveEmailNotifications from " +
                     "SecurityUser where EmployeeCode in @EmployeeCodes", new { EmployeeCodes = lstEmployeeCode }, buffered: true).ToList();
                }

            }

            return result;

            }
            catch(Exception ex)
            {
                // Any exception is written to the console and the method then returns the list it
                // had built so far.
                Console.WriteLine(ex);
            }

            return result;
        }

        /// <summary>
        /// Applies the final-detail edit through the domain service and commits; unlike Save, a
        /// Commit result of 0 is returned as it is.
        /// </summary>
        public int SaveElementFinalDetail(EvaluationTypeEmployeeElementModel model)
        {
            var evaluationTypeEmployeeElement = Mapper.Map<EvaluationTypeEmployeeElementModel, EvaluationTypeEmployeeElement>(model);
            this._evaluationTypeEmployeeElementService.EditElementFinalDetail(evaluationTypeEmployeeElement);
            var isSaved = this._appraisalUoW.Commit();
            model.EvaluationTypeEmployeeElementCode = evaluationTypeEmployeeElement.EvaluationTypeEmployeeElementCode;
            return isSaved;
        }

        /// <summary>
        /// Returns the code of the header for the searched type, period and employee, taking the
        /// first match.
        /// </summary>
        public int? GetEvaluationTypeEmployeeElementCode(EvaluationTypeEmployeeSearch search)
        {
             return
                this._evaluationTypeEmployeeElementRepository.GetAll()
                    .Where(p => p.EvaluationTypeCode == search.EvaluationTypeCode)
                    .Where(p => p.EvaluationPeriodCode == search.EvaluationPeriodCode)
                    .Where(p => p.EmployeeCode == search.EmployeeId)
                    .Select(p=>p.EvaluationTypeEmployeeElementCode)
                    .FirstOrDefault();
        }

        /// <summary>
        /// Lists the primary keys of the detail rows under one header.
        /// </summary>
        public List<int> GetEvaluationTypeEmpElementDetailCodes(int id)
        {
            return this._evaluationTypeEmployeeElementDetailRepository.GetAll().Where(p => p.EvaluationTypeEmployeeElementCode == id)
                            .Select(P => P.EvaluationTypeEmployeeElementDetailCode)
                            .ToList();
        }
        /// <summary>
        /// Builds the final-detail list for the header whose code is search.Id and fills in each
        /// row's approval from the matching ordinary detail row.
        /// </summary>
        public List<EvaluationTypeEmployeeElementDetailModel> GetEvaluationTypeEmployeeElementFinalDetail(Languages languageId, EvaluationTypeEmployeeSearch search)
        {
            // The ordinary detail rows are loaded into memory first so the projection below can
            // look them up by header, category and element.
            var olDetails=
                this._evaluationTypeEmployeeElementDetailRepository.GetAll()
                .Where(p => p.EvaluationTypeEmployeeElementCode == search.Id)
                .ToList();

            // ToList runs the final-detail query, with category and element included, before
            // Select, so the lookup into the in-memory list runs in LINQ to Objects and is never
            // sent to the database.
            return
                this._evaluationTypeEmployeeElementFinalDetailRepository.GetAllIncluding(p => p.AppraisalCategory, x=> x.AppraisalElement)
                .Where(p => p.EvaluationTypeEmployeeElementCode == search.Id)
                 .ToList()
                    .Select(
                        x =>
                        new EvaluationTypeEmployeeElementDetailModel
                         {
                             AppraisalCategoryCode = x.AppraisalCategoryCode,
                             AppraisalElementCode = x.AppraisalElementCode,
                             CategoryName = languageId == Languages.Arabic ? x.AppraisalCategory.Arabic_Name : x.AppraisalCategory.Name,
                             ElementName = languageId == Languages.Arabic ? x.AppraisalElement.Arabic_Name : x.AppraisalElement.Name,
                             ElementDescription = languageId == Languages.Arabic ? x.AppraisalElement.DescriptionAr : x.AppraisalElement.DescriptionEn,
                             TargetValue = x.AppraisalElement.TargetValue,
                             Comment = x.Comment,
                             IsApproved = olDetails.Any(w => w.EvaluationTypeEmployeeElementCode == x.EvaluationTypeEmployeeElementCode && 
                                                                w.AppraisalCategoryCode == x.AppraisalCategoryCode && 
                                                                w.AppraisalElementCode == x.AppraisalElementCode) ? 
                                                                olDetails.FirstOrDefault(w => w.EvaluationTypeEmployeeElementCode == x.EvaluationTypeEmployeeElementCode && 
                                                                w.AppraisalCategoryCode == x.AppraisalCategoryCode && 
                                                                w.AppraisalElementCode == x.AppraisalElementCode).IsApproved : true
                                                                
                                                                
                                                                
                              })
                    .ToList();
        }

        /// <summary>
        /// Lists the element codes already present in the final-detail rows of the header for the
        /// searched type, period and employee.
        /// </summary>
        public List<int> GetElementFinalLst(EvaluationTypeEmployeeSearch search)
        {
            return
                this._evaluationTypeEmployeeElementFinalDetailRepository.GetAll()
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationTypeCode == search.EvaluationTypeCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationPeriodCode == search.EvaluationPeriodCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EmployeeCode == search.EmployeeId)
                    .Select(P => P.AppraisalElementCode)
                    .ToList();
        }

        /// <summary>
        /// Loads those same final-detail rows as entities and maps them with AutoMapper instead of
        /// projecting them in the query.
        /// </summary>
        public List<EvaluationTypeEmployeeElementFinalDetailModel> GetElementFinalDetailForEmployee(EvaluationTypeEmployeeSearch search)
        {

            return
                Mapper.Map<List<EvaluationTypeEmployeeElementFinalDetail>, List<EvaluationTypeEmployeeElementFinalDetailModel>>(
                    this._evaluationTypeEmployeeElementFinalDetailRepository.GetAll()
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationTypeCode == search.EvaluationTypeCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EvaluationPeriodCode == search.EvaluationPeriodCode)
                    .Where(p => p.EvaluationTypeEmployeeElement.EmployeeCode == search.EmployeeId)
                    .ToList());
        }

       

        /// <summary>
        /// Returns the header for the searched type, period and employee with its final details
        /// eager-loaded for mapping.
        /// </summary>
        public EvaluationTypeEmployeeElementModel GetEvaluationTypeEmployeeElement(EvaluationTypeEmployeeSearch search)
        {
            return Mapper.Map<EvaluationTypeEmployeeElement, EvaluationTypeEmployeeElementModel>(
                this._evaluationTypeEmployeeElementRepository.GetAll().Include(x => x.EvaluationTypeEmployeeElementFinalDetails)
                     .Where(p => p.EvaluationTypeCode == search.EvaluationTypeCode)
                     .Where(p => p.EvaluationPeriodCode == search.EvaluationPeriodCode)
                     .Where(p => p.EmployeeCode == search.EmployeeId).FirstOrDefault());
        }

        /// <summary>
        /// Projects the final-detail rows for evaluating the header search.Id, including each row's
        /// code, evaluation comment and approval; here TargetValue comes from the final-detail row
        /// itself rather than from the appraisal element.
        /// </summary>
        public List<EvaluationTypeEmployeeElementFinalDetailModel> GetEmployeeEvaluationEvaluateFinal(Languages languageId, EvaluationTypeEmployeeSearch search)
        {
            return
                this._evaluationTypeEmployeeElementFinalDetailRepository.GetAll()
                   .Where(p => p.EvaluationTypeEmployeeElementCode == search.Id)
                   .Select(
                        P =>
                        new EvaluationTypeEmployeeElementFinalDetailModel
                        {
                            FinalDetailCode = P.FinalDetailCode,
                            AppraisalCategoryCode = P.AppraisalCategoryCode,
                            AppraisalElementCode = P.AppraisalElementCode,
                            CategoryName = languageId == Languages.Arabic ? P.AppraisalCategory.Arabic_Name : P.AppraisalCategory.Name,
                            ElementName = languageId == Languages.Arabic ? P.AppraisalElement.Arabic_Name : P.AppraisalElement.Name,
                            ElementDescription = languageId == Languages.Arabic ? P.AppraisalElement.DescriptionAr : P.AppraisalElement.DescriptionEn,
                            ActualValue = P.ActualValue,
                            NewActualValue = P.NewActualValue,
                            Comment = P.Comment,
                            EvaluateComment = P.EvaluateComment,
                            TargetValue = P.TargetValue,
                            IsApproved = P.IsApproved
                        })
                   .ToList();
        }

        #endregion
    }
}
