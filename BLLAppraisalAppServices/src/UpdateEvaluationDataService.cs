/*
 * Reads, saves and opens employee reviews through two separate data paths. Save, DeleteEvaluation,
 * GetEmployeeEvaluationItem and GetUpdateEvaluationData work through the injected repositories,
 * and the two that change data write their changes by calling Commit on the shared unit of work.
 * UpdateEmployeeEvaluation takes a connection string and runs SQL through Dapper. It first picks
 * employees from the review type's settings, using GetAllEmployeesDetails or
 * GetNotSpecificEmployeesDetails, and then inserts one review with its categories for each
 * employee. The other private helpers also run their own SQL from a connection string:
 * GetListTargetEmploee ranks an employee with GetUserType and, by category type, hands off to one
 * of four finders that build lists of employee codes from manager links, related departments and
 * the employee's placement. No state is kept between calls apart from the injected dependencies.
 */
using AutoMapper;
using Dapper;
using Domain.Appraisal;
using Domain.Appraisal.DomainModels;
using Domain.Appraisal.Services;
using Models.Appraisal;
using Models.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Transactions;

namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Repository-based methods and connection-string methods share no connection or transaction,
    /// so work done through Dapper in UpdateEmployeeEvaluation is not part of any unit-of-work
    /// Commit, and the reverse holds as well.
    /// </summary>
    public class UpdateEvaluationDataService : IUpdateEvaluationDataService
    {
        /// <summary>
        /// Shared unit of work; Save and DeleteEvaluation return the int from its Commit unchanged
        /// to their callers.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluation> _employeeEvaluationRepository;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Employee> _employeeRepository;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Position> _positionRepository;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<Level> _levelRepository;
        /// <summary>
        /// Receives the mapped entities in Save; Save calls Commit right after EditList, so
        /// whatever EditList stages is written in that same call.
        /// </summary>
        private readonly IUpdateEvaluationDataDomainService _updateEvaluationDataDomainService;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluationCategory> _employeeEvaluationCategoryRepository;
        private readonly DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluationItem> _employeeEvaluationItemRepository;
        /// <summary>
        /// Stores the injected dependencies without null checks, so a missing dependency only shows
        /// up when a method first uses it.
        /// </summary>
        public UpdateEvaluationDataService(DALTATOArchitectureBase.Domain.Repositories.IRepository<Employee> employeeRepository,
                                           DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluation> employeeEvaluationRepository,
                                           DALTATOArchitectureBase.Domain.Repositories.IRepository<Position> positionRepository,
                                           DALTATOArchitectureBase.Domain.Repositories.IRepository<Level> levelRepository,
                                           DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluationCategory> employeeEvaluationCategoryRepository,
                                           DALTATOArchitectureBase.Domain.Repositories.IRepository<EmployeeEvaluationItem> employeeEvaluationItemRepository,
                                           IAppraisalUoW appraisalUoW, IUpdateEvaluationDataDomainService updateEvaluationDataDomainService)
        {
            this._appraisalUoW = appraisalUoW;
            this._employeeEvaluationRepository = employeeEvaluationRepository;
            this._employeeRepository = employeeRepository;
            this._positionRepository = positionRepository;
            this._levelRepository = levelRepository;
            this._updateEvaluationDataDomainService = updateEvaluationDataDomainService;
            this._employeeEvaluationCategoryRepository = employeeEvaluationCategoryRepository;
            this._employeeEvaluationItemRepository = employeeEvaluationItemRepository;
        }
        /// <summary>
        /// Maps the whole list with the static AutoMapper Mapper, so a map from
        /// EmployeeEvaluationModel to EmployeeEvaluation must be configured before this runs. The
        /// list is then passed in one call to the domain service and written by a single Commit.
        /// </summary>
        public int Save(List<EmployeeEvaluationModel> model)
        {
            var evaluationRequest = Mapper.Map<List<EmployeeEvaluationModel>, List<EmployeeEvaluation>>(model);
            _updateEvaluationDataDomainService.EditList(evaluationRequest);
            return this._appraisalUoW.Commit();
        }
        /// <summary>
        /// Removes the items that hang under the categories of one review. The category rows and
        /// the review row itself are left in place by this method.
        /// </summary>
        public int DeleteEvaluation(int? EmployeeEvaluationCode)
        {
            int result = 0;
            // The category codes are gathered into a local list first, so the delete below can
            // filter items by membership in that list.
            var employeeEvaluationCategoryCodes = _employeeEvaluationCategoryRepository.GetAll().Where(x => x.EmployeeEvaluationCode == EmployeeEvaluationCode).Select(x => x.EmployeeEvaluationCategoryCode).ToList();
            // A review with no categories gives an empty list here. The delete predicate then
            // matches no item, and the value returned is whatever Commit reports.
            if (employeeEvaluationCategoryCodes != null)
            {
                // Only items whose category code is among the codes collected above match the
                // predicate, so items of other reviews stay untouched.
                _employeeEvaluationItemRepository.Delete(p => employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode));
                result = _appraisalUoW.Commit();
            }
            return result;
        }
        /// <summary>
        /// Uses the same two steps as DeleteEvaluation: it collects the review's category codes and
        /// then loads the items under those codes. It returns an empty list when the review has no
        /// categories or none of them has items.
        /// </summary>
        public List<EmployeeEvaluationItemModel> GetEmployeeEvaluationItem(int EmployeeEvaluationCode)
        {
            var employeeEvaluationCategoryCodes = _employeeEvaluationCategoryRepository.GetAll().Where(x => x.EmployeeEvaluationCode == EmployeeEvaluationCode).Select(x => x.EmployeeEvaluationCategoryCode).ToList();
            // The items are loaded into memory with ToList before mapping, and each one is turned
            // into an EmployeeEvaluationItemModel by the static Mapper.
            return Mapper.Map<List<EmployeeEvaluationItem>, List<EmployeeEvaluationItemModel>>(_employeeEvaluationItemRepository.GetAll().Where(p => employeeEvaluationCategoryCodes.Contains(p.EmployeeEvaluationCategoryCode)).ToList());
        }

        /// <summary>
        /// The reviews of one evaluation type and period, narrowed by the division, department and
        /// section recorded on them and by employee when the search gives them, each with the
        /// employee's name, position and level and his current division, department and section,
        /// so that a placement that has changed since the review was opened can be seen and
        /// corrected.
        /// </summary>
        public List<EmployeeEvaluationModel> GetUpdateEvaluationData(PositionsAppraisalElementSrch srch, Languages languageId)
        {
            // Type and period always filter. Each placement filter is skipped when its search
            // value is null or empty, and the employee filter is skipped when EmployeeIdNull is
            // null. Example: with DivisionCode "" and SectionCode "5", only reviews whose recorded
            // section is "5" are kept, whatever their division.
            var evaluations = _employeeEvaluationRepository.GetAll()
                .Where(p => p.EvaluationTypeCode == srch.EvaluationTypeCode && p.EvaluationPeriodCode == srch.EvaluationPeriodCode)
                .Where(p => string.IsNullOrEmpty(srch.DivisionCode) || p.DivisionCode == srch.DivisionCode)
                .Where(p => string.IsNullOrEmpty(srch.DepartmentCode) || p.DepartmentCode == srch.DepartmentCode)
                .Where(p => string.IsNullOrEmpty(srch.SectionCode) || p.SectionCode == srch.SectionCode)
                .Where(p => srch.EmployeeIdNull == null || p.EmployeeCode == srch.EmployeeIdNull)
                .ToList();
            // Only the employees behind the matching reviews are loaded. If one employee appears
            // on several matching reviews, Contains still loads that employee once.
            var employeeCodes = evaluations.Select(p => p.EmployeeCode).ToList();
            var employees = _employeeRepository.GetAll().Where(p => employeeCodes.Contains(p.EmployeeCode)).ToList();
            // Positions and levels are loaded in full, not narrowed, because they are looked up
            // per employee in memory inside the loop.
            var positions = _positionRepository.GetAll().ToList();
            var levels = _levelRepository.GetAll().ToList();

            var result = new List<EmployeeEvaluationModel>();
            foreach (var evaluation in evaluations)
            {
                // An employee row missing for a review's employee code leaves employee null. The
                // name fields and the three current placement codes are then null for that row,
                // and the review is still returned.
                var employee = employees.FirstOrDefault(p => p.EmployeeCode == evaluation.EmployeeCode);
                // The employee != null test inside each lambda keeps a missing employee from
                // throwing. Position and level then stay null, and so do their names.
                var position = positions.FirstOrDefault(p => employee != null && p.PositionCode == employee.PositionCode);
                var level = levels.FirstOrDefault(p => employee != null && p.LevelCode == employee.LevelCode);
                // Recorded DivisionCode, DepartmentCode and SectionCode come from the review row,
                // while the Current codes come from the employee's own record. A caller can
                // compare the two pairs to spot a placement that differs.
                result.Add(new EmployeeEvaluationModel
                {
                    EmployeeEvaluationCode = evaluation.EmployeeEvaluationCode,
                    EmployeeCode = evaluation.EmployeeCode,
                    EvaluationTypeCode = evaluation.EvaluationTypeCode,
                    EvaluationPeriodCode = evaluation.EvaluationPeriodCode,
                    DivisionCode = evaluation.DivisionCode,
                    DepartmentCode = evaluation.DepartmentCode,
                    SectionCode = evaluation.SectionCode,
                    CreatedBy = evaluation.CreatedBy,
                    CreationDate = evaluation.CreationDate,
                    CreationDateHijri = evaluation.CreationDateHijri,
                    Status = evaluation.Status,
                    Percentage = evaluation.Percentage ?? 0,
                    NotEvaluated = evaluation.NotEvaluated,
                    BlockEvaluate = evaluation.BlockEvaluate,
                    EmployeeName = employee == null ? null : (languageId == Languages.Arabic ? employee.Arabic_Name : employee.Name),
                    PositionName = position == null ? null : (languageId == Languages.Arabic ? position.Arabic_Name : position.Name),
                    LevelName = level == null ? null : (languageId == Languages.Arabic ? level.Arabic_Name : level.Name),
                    CurrentDivisionCode = employee?.DivisionCode,
                    CurrentDepartmentCode = employee?.DepartmentCode,
                    CurrentSectionCode = employee?.SectionCode
                });
            }
            // The rows keep the order in which the review query returned them.
            return result;
        }

        /// <summary>
        /// Opens a review for every chosen employee who has none yet for this review type and period. Each new
        /// review also gets its weighted categories. Any exception anywhere is written to the
        /// console and turned into false, so reviews already inserted for earlier employees stay in
        /// place.
        /// </summary>
        public bool UpdateEmployeeEvaluation(string ConnectionString, int evaluationTypeCode, int evaluationPeriodCode)
        {
            try
            {
                // One connection serves every read and insert in this method. Dapper opens it for
                // each call when it is closed, so the inserts made inside the TransactionScope
                // below enlist in that scope when the connection opens.
                using (IDbConnection con = new SqlConnection(ConnectionString)) 
                {
                    #region local var
                    // If no period row matches, evaluationPeriod is null. The repeated-type branch
                    // below reads its StepNumber, which then throws, and the method returns false.
                    var evaluationPeriod = con.Query<EvaluationPeriodModel>("SELECT * from appraisal.EvaluationPeriod where EvaluationPeriodCode=@evaluationPeriodCode ", new { evaluationPeriodCode }).FirstOrDefault();
                    // If no type row matches, none of the selection branches runs and empLst stays
                    // empty. The method then returns true without inserting anything.
                    var evaluationType = con.Query<EvaluationTypeModel>("SELECT * from appraisal.EvaluationType where EvaluationTypeCode=@evaluationTypeCode ", new { evaluationTypeCode }).FirstOrDefault();
                    var empLst = new List<EvaluationTypeEmployeeModel>();
                    #endregion

                    #region get employee from all employees 
                    // The branches are tested in this order, so IsSpecificEmployees takes
                    // precedence over IsAllEmployees. A type with neither flag falls through to
                    // the criteria search.
                    if (evaluationType != null && evaluationType.IsSpecificEmployees)
                    {
                        // The listed employees come from EvaluationTypeEmployee rows. SELECT * is
                        // mapped onto the model by column name, so the placement codes used for
                        // the new reviews are the ones stored on those rows.
                        empLst = con.Query<EvaluationTypeEmployeeModel>("SELECT * from appraisal.EvaluationTypeEmployee where EvaluationTypeCode=@EvaluationTypeCode ", new { EvaluationTypeCode = evaluationTypeCode }).ToList();
                    }
                    else if (evaluationType != null && evaluationType.IsAllEmployees)
                    {
                        // The connection string is passed on rather than the open connection, so
                        // this helper opens a connection of its own.
                        empLst = GetAllEmployeesDetails(ConnectionString);
                    }
                    else if (evaluationType != null)
                    {
                        // Copies every range, list and active flag from the review type into one
                        // search object. The date windows in that object may then be replaced
                        // below for repeated types.
                        EvaluationEmployeeSrch evaluationEmployeeSrch = new EvaluationEmployeeSrch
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
                            ToProbationDate = evaluationType.ToProbationDate,
                            LocationCodes = evaluationType.LocationCodes,
                            DivisionCodes = evaluationType.DivisionCodes,
                            DepartmentCodes = evaluationType.DepartmentCodes,
                            SectionCodes = evaluationType.SectionCodes,
                            PositionCodes = evaluationType.PositionCodes,
                            LevelCodes = evaluationType.LevelCodes,
                            IsActiveOnly = evaluationType.IsActiveOnly
                        };
                        // For a repeated type, period step 1 keeps the type's own date windows.
                        // Any later step looks up the windows stored for that step. Example: a
                        // type with FromHiringDate set and a period with StepNumber 2 reads the
                        // EvaluationRepeatDates rows with StepNumber 2 and uses the HiringDate
                        // row's FromDate and ToDate.
                        if (evaluationType.IsRepeated && evaluationPeriod.StepNumber > 1)
                        {
                            // The step's dates are fetched only when the type sets at least one
                            // From date. A type without date windows skips this query entirely.
                            if (evaluationEmployeeSrch.FromContractDate != null || evaluationEmployeeSrch.FromHiringDate != null || evaluationEmployeeSrch.FromProbationDate != null)
                            {
                                var evaluationRepeatDatesList = con.Query<EvaluationRepeatDatesModel>("SELECT * from appraisal.EvaluationRepeatDates where EvaluationTypeCode=@EvaluationTypeCode and StepNumber=@StepNumber ", new { EvaluationTypeCode = evaluationTypeCode, StepNumber = evaluationPeriod.StepNumber }).ToList();
                                // A date kind is replaced only when the type sets its From date
                                // and the step has a row of that kind. Otherwise the type's own
                                // window for that kind stays in force.
                                if (evaluationEmployeeSrch.FromHiringDate != null)
                                {
                                    var evalDate = evaluationRepeatDatesList.FirstOrDefault(p => p.DateType == (byte)EvaluationRepeatDatesModel.RepeatedDateTypeEnum.HiringDate);
                                    if (evalDate != null)
                                    {
                                        evaluationEmployeeSrch.FromHiringDate = evalDate.FromDate;
                                        evaluationEmployeeSrch.ToHiringDate = evalDate.ToDate;
                                    }
                                }
                                if (evaluationEmployeeSrch.FromContractDate != null)
                                {
                                    var evalDate = evaluationRepeatDatesList.FirstOrDefault(p => p.DateType == (byte)EvaluationRepeatDatesModel.RepeatedDateTypeEnum.ContractDate);
                                    if (evalDate != null)
                                    {
                                        evaluationEmployeeSrch.FromContractDate = evalDate.FromDate;
                                        evaluationEmployeeSrch.ToContractDate = evalDate.ToDate;
                                    }
                                }
                                if (evaluationEmployeeSrch.FromProbationDate != null)
                                {
                                    var evalDate = evaluationRepeatDatesList.FirstOrDefault(p => p.DateType == (byte)EvaluationRepeatDatesModel.RepeatedDateTypeEnum.ProbationDate);
                                    if (evalDate != null)
                                    {
                                        evaluationEmployeeSrch.FromProbationDate = evalDate.FromDate;
                                        evaluationEmployeeSrch.ToProbationDate = evalDate.ToDate;
                                    }
                                }
                            }

                        }

                        // Runs the criteria query described in GetNotSpecificEmployeesDetails on a
                        // separate connection.
                        empLst = GetNotSpecificEmployeesDetails(evaluationEmployeeSrch, ConnectionString);

                    }
                    #endregion

                    #region get employee exist for this EvaluationType 
                    // Collects every employee who already has a review of this type in this
                    // period. These employees are skipped below, so an employee gets at most one
                    // review per type and period through this method.
                    var empExist = con.Query<int>("SELECT EmployeeCode from appraisal.EmployeeEvaluation where EvaluationTypeCode=@EvaluationTypeCode and EvaluationPeriodCode=@EvaluationPeriodCode ", new { EvaluationTypeCode = evaluationTypeCode, EvaluationPeriodCode = evaluationPeriodCode }).ToList();
                    #endregion

                    // Removing existing employees here keeps the per-employee loop from inserting
                    // a second review of the same type and period.
                    empLst = empLst.Where(x => !empExist.Contains(x.EmployeeCode)).ToList();
                    #region loop for all employees
                    foreach (var emp in empLst)
                    {
                        #region local var
                        // Placement codes are copied from the selected employee's row, so each
                        // review records the division, department and section in force when it is
                        // opened. Status starts as Opened and Percentage at 0.
                        var employeeEvaluation = new EmployeeEvaluationModel
                        {
                            EvaluationTypeCode = evaluationTypeCode,
                            EvaluationPeriodCode = evaluationPeriodCode,
                            CreationDate = DateTime.Now,
                            CreatedBy = 1,
                            CreationDateHijri = "",
                            DivisionCode = emp.DivisionCode,
                            DepartmentCode = emp.DepartmentCode,
                            SectionCode = emp.SectionCode,
                            EmployeeCode = emp.EmployeeCode,
                            Status = (byte)EmployeeEvaluationModel.EmployeeEvaluationEnum.Opened,
                            Percentage = 0
                        };

                        #endregion




                        #region Check if there is evaluation for emp
                        // Repeats the existence test against the table state at this moment, right
                        // before this employee's insert. SELECT * is read as int only for its
                        // first column, and only the row count is used.
                        if (con.Query<int>("SELECT * from appraisal.EmployeeEvaluation where EmployeeCode=@EmployeeCode and EvaluationTypeCode=@EvaluationTypeCode and EvaluationPeriodCode=@EvaluationPeriodCode ", new { employeeEvaluation.EmployeeCode, employeeEvaluation.EvaluationTypeCode, employeeEvaluation.EvaluationPeriodCode }).Count() == 0)
                        {
                            // Required joins an ambient transaction if one exists and otherwise
                            // starts one. The review row and its category rows therefore commit or
                            // roll back together.
                            using (var scope = new TransactionScope(TransactionScopeOption.Required))
                            {
                                #region Insert  evaluation
                                // SCOPE_IDENTITY in the same batch returns the identity of the row
                                // just inserted. Single requires that exactly one value comes
                                // back, and that value becomes the review code for the category
                                // rows.
                                string Employee_query = "insert into appraisal.EmployeeEvaluation (EmployeeCode,EvaluationTypeCode,DepartmentCode,SectionCode,DivisionCode,EvaluationPeriodCode,CreatedBy,CreationDate,Status,Percentage,CreationDateHijri) values (@EmployeeCode,@EvaluationTypeCode,@DepartmentCode,@SectionCode,@DivisionCode,@EvaluationPeriodCode,1,@CreationDate,@Status,@Percentage,@CreationDateHijri); SELECT CAST(SCOPE_IDENTITY() as int)";
                                var employeeEvaluationCode = con.Query<int>(Employee_query, employeeEvaluation).Single();

                                #endregion
                                #region  EvaluationTypeCategory

                                //Get EvaluationTypeCategory 
                                var typeCategoryList = con.Query<EmployeeEvaluationCategoryModel>("SELECT AppraisalCategoryCode as AppraisalCategoryCode,Percentage as TargetPercentage from appraisal.EvaluationTypeCategory where EvaluationTypeCode=@EvaluationTypeCode  and Percentage>0 ", new { employeeEvaluation.EvaluationTypeCode });
                                foreach (var typeCategory in typeCategoryList.ToList())
                                {
                                    // Reads the competency and KPI weights of the same type
                                    // category in a second query per category, keyed by type and
                                    // category code.
                                    var result = con.Query<EmployeeEvaluationCategoryModel>("SELECT WeightCompetency as CategoryWeightCompetency, WeightKpi as CategoryWeightKpi from appraisal.EvaluationTypeCategory where EvaluationTypeCode=@EvaluationTypeCode  and AppraisalCategoryCode=@appraisalCategoryCode ", new { EvaluationTypeCode = employeeEvaluation.EvaluationTypeCode, appraisalCategoryCode = typeCategory.AppraisalCategoryCode }).FirstOrDefault();

                                    // Each new category starts with an ActualPercentage of 0 and
                                    // is linked to the review code returned by the insert above.
                                    typeCategory.ActualPercentage = 0;
                                    typeCategory.EmployeeEvaluationCode = employeeEvaluationCode;
                                    typeCategory.CategoryWeightCompetency = result.CategoryWeightCompetency;
                                    typeCategory.CategoryWeightKpi = result.CategoryWeightKpi;
                                    string query = "insert into appraisal.EmployeeEvaluationCategory (EmployeeEvaluationCode,AppraisalCategoryCode,TargetPercentage,ActualPercentage,CategoryWeightCompetency,CategoryWeightKpi) values (@EmployeeEvaluationCode,@AppraisalCategoryCode,@TargetPercentage,@ActualPercentage,@CategoryWeightCompetency,@CategoryWeightKpi)";
                                    // Dapper binds the statement's parameters from the matching
                                    // properties of typeCategory.
                                    con.Execute(query, typeCategory);
                                }
                                #endregion
                                // Complete must be reached before the scope is disposed. If any
                                // insert above throws first, disposal rolls back this employee's
                                // review and categories, and the exception leaves the loop.
                                scope.Complete();
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                // Returns true when no exception occurred, including when no employee was selected
                // or every selected employee already had a review.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is only written to the console, so the caller sees nothing but
                // false.
                Console.WriteLine(ex);
                return false;
            }
        }
        #region private methods  
        /// <summary>
        /// Selects every employee flagged Active = 1 whose ResignationDate is empty or not yet past
        /// by the database server's clock. Only the code and the three placement columns are
        /// returned.
        /// </summary>
        private List<EvaluationTypeEmployeeModel> GetAllEmployeesDetails(string connection)
        {
            List<EvaluationTypeEmployeeModel> result = new List<EvaluationTypeEmployeeModel>();
            using (var Con = new SqlConnection(connection))
            {
                StringBuilder queryEmp = new StringBuilder();

                queryEmp.AppendLine("Select EmployeeCode,DepartmentCode,SectionCode,DivisionCode ");
                queryEmp.AppendLine("from Employees as emp ");
                queryEmp.AppendLine("where (Active  = 1)");
                queryEmp.AppendLine("and  (ResignationDate is null or ResignationDate  >= GETDATE()) ");




                // The query takes no parameters, so its result depends only on the Employees table
                // at the time of the call.
                var resultEmp = Con.Query<EvaluationTypeEmployeeModel>(queryEmp.ToString()).ToList();


                result.AddRange(resultEmp);

            }

            return result;
        }

        /// <summary>
        /// Builds one WHERE clause with a group per dimension for location, division, department,
        /// section, position and level. An employee passes a group when it falls inside the From/To
        /// range or, when a code list is given, when its code is in that list. A null bound leaves
        /// its side of the range open.
        /// </summary>
        private List<EvaluationTypeEmployeeModel> GetNotSpecificEmployeesDetails(EvaluationEmployeeSrch search, string connection)
        {
            List<EvaluationTypeEmployeeModel> result = new List<EvaluationTypeEmployeeModel>();
            using (var Con = new SqlConnection(connection))
            {
                StringBuilder queryEmp = new StringBuilder();


                queryEmp.AppendLine("Select EmployeeCode,DepartmentCode,SectionCode,DivisionCode ");
                queryEmp.AppendLine("from Employees as emp ");
                // When both bounds of a group are null, the range part is true for every row. The
                // group then passes every employee whatever its list holds. Example: with
                // FromDivisionCode 10, ToDivisionCode null and DivisionCodes "3,4", divisions 12
                // and 3 both pass and division 5 does not.
                queryEmp.AppendLine("where (((@FromLocationCode is null or  LocationCode >= @FromLocationCode) ");

                queryEmp.AppendLine("and (@ToLocationCode is null or  LocationCode <= @ToLocationCode))");
                // The list alternative is appended only when the type holds a list, so a null list
                // leaves the group as a pure range test.
                if (search.LocationCodes != null)
                {
                    // dbo.f_split is handed the comma-separated code string. Its val column
                    // supplies the codes that LocationCode is matched against.
                    queryEmp.AppendLine("or (@LocationCodes is null  or  LocationCode  IN(SELECT val FROM dbo.f_split(@LocationCodes, ',')))");
                }
                queryEmp.AppendLine(")");
                // Division, department, section and position codes are cast to int before the
                // range comparison, so the bounds compare numerically. A stored code that cannot
                // be converted makes SQL Server raise an error, and UpdateEmployeeEvaluation then
                // returns false.
                queryEmp.AppendLine("and (((@FromDivisionCode is null or  CAST(DivisionCode AS int) >= @FromDivisionCode) ");
                queryEmp.AppendLine("and (@ToDivisionCode is null or  CAST(DivisionCode AS int) <= @ToDivisionCode))");
                if (search.DivisionCodes != null)
                {
                    queryEmp.AppendLine("or (@DivisionCodes is null   or  DivisionCode  IN(SELECT val FROM dbo.f_split(@DivisionCodes, ',')))");
                }
                queryEmp.AppendLine(")");
                queryEmp.AppendLine("and (((@FromDepartmentCode is null or  CAST(DepartmentCode AS int) >= @FromDepartmentCode) ");
                queryEmp.AppendLine("and (@ToDepartmentCode is null or  CAST(DepartmentCode AS int) <= @ToDepartmentCode))");
                if (search.DepartmentCodes != null)
                {
                    queryEmp.AppendLine("or (@DepartmentCodes is null or  DepartmentCode  IN(SELECT val FROM dbo.f_split(@DepartmentCodes, ',')))");
                }
                queryEmp.AppendLine(")");
                queryEmp.AppendLine("and (((@FromSectionCode is null or  CAST(SectionCode AS int) >= @FromSectionCode) ");
                queryEmp.AppendLine("and (@ToSectionCode is null or  CAST(SectionCode AS int) <= @ToSectionCode))");
                if (search.SectionCodes != null)
                {
                    queryEmp.AppendLine("or (@SectionCodes is null   or  SectionCode  IN(SELECT val FROM dbo.f_split(@SectionCodes, ',')))");
                }
                queryEmp.AppendLine(")");
                queryEmp.AppendLine("and (((@FromPositionCode is null or  CAST(PositionCode AS int) >= @FromPositionCode) ");
                queryEmp.AppendLine("and (@ToPositionCode is null or  CAST(PositionCode AS int) <= @ToPositionCode))");
                if (search.PositionCodes != null)
                {
                    queryEmp.AppendLine("or (@PositionCodes is null   or  PositionCode  IN(SELECT val FROM dbo.f_split(@PositionCodes, ',')))");
                }
                queryEmp.AppendLine(")");
                // Level and location codes are compared as stored, without a cast.
                queryEmp.AppendLine("and (((@FromLevelCode is null or  LevelCode  >= @FromLevelCode) ");
                queryEmp.AppendLine("and (@ToLevelCode is null or  LevelCode  <= @ToLevelCode))");
                if (search.LevelCodes != null)
                {
                    queryEmp.AppendLine("or (@LevelCodes is null     or  LevelCode  IN(SELECT val FROM dbo.f_split(@LevelCodes, ','))) ");
                }
                queryEmp.AppendLine(")");

                // Both ends of each date window are inclusive. For a repeated type, these windows
                // may already hold the step's dates set in UpdateEmployeeEvaluation.
                queryEmp.AppendLine("and (@FromHiringDate is null or  HiringDate  >= @FromHiringDate) ");
                queryEmp.AppendLine("and (@ToHiringDate is null or  HiringDate  <= @ToHiringDate)");
                queryEmp.AppendLine("and (@FromContractDate is null or  ContractDate  >= @FromContractDate) ");
                queryEmp.AppendLine("and (@ToContractDate is null or  ContractDate  <= @ToContractDate)");
                queryEmp.AppendLine("and (@FromProbationDate is null or  ProbationDate  >= @FromProbationDate) ");
                queryEmp.AppendLine("and (@ToProbationDate is null or  ProbationDate  <= @ToProbationDate)");
                // The Active filter is applied only when the type asks for active employees. The
                // resignation test on the next line applies in every case.
                if (search.IsActiveOnly)
                {
                    queryEmp.AppendLine("and (Active  = 1)");
                }
                queryEmp.AppendLine("and  (ResignationDate is null or ResignationDate  >= GETDATE()) ");



                // Every search value is passed as a named parameter. The list parameters are
                // passed even when their clauses were left out of the SQL text.
                var resultEmp = Con.Query<EvaluationTypeEmployeeModel>(queryEmp.ToString(),
                    new
                    {
                        search.FromLocationCode, search.ToLocationCode, search.FromDivisionCode, search.ToDivisionCode, search.FromDepartmentCode, search.ToDepartmentCode,
                        search.FromSectionCode, search.ToSectionCode, search.FromPositionCode, search.ToPositionCode, search.FromLevelCode, search.ToLevelCode,
                        search.FromHiringDate, search.ToHiringDate, search.FromContractDate, search.ToContractDate, search.FromProbationDate, search.ToProbationDate,
                        search.LocationCodes, search.DivisionCodes, search.DepartmentCodes, search.SectionCodes, search.PositionCodes, search.LevelCodes
                    }).ToList();


                result.AddRange(resultEmp);
             
            }

            return result;
        }

        #endregion
        #region

        /// <summary>
        /// Ranks an employee by the first manager link found, checked in this order: location,
        /// division, department, section, then EmployeesExtend. Example: someone who manages both a
        /// division and a section is ranked DivisionApproval. It returns 0 when no link exists or
        /// when a query throws.
        /// </summary>
        private int GetUserType(string ConnectionString,int employeeId)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    // Rows are mapped into EvaluationTypeModel only so that Any can test whether
                    // at least one row exists; the mapped values are not read.
                    var locationManger = conn.Query<EvaluationTypeModel>("SELECT * from location where ManagerCode=@employeeId ", new { employeeId }).Any();
                    if (locationManger)
                    {
                        return (int)ApprovalUserTypes.referrer;
                    }

                    var divisionManger = conn.Query<EvaluationTypeModel>("SELECT * from Divisions where ManagerCode=@employeeId ", new { employeeId }).Any();
                    if (divisionManger)
                    {
                        return (int)ApprovalUserTypes.DivisionApproval;
                    }

                    var departmentManger = conn.Query<EvaluationTypeModel>("SELECT * from Departments where ManagerCode=@employeeId ", new { employeeId }).Any();
                    if (departmentManger)
                    {
                        return (int)ApprovalUserTypes.DepartmentApproval;
                    }

                    var sectionManger = conn.Query<EvaluationTypeModel>("SELECT * from Sections where ManagerCode=@employeeId ", new { employeeId }).Any();
                    if (sectionManger)
                    {
                        return (int)ApprovalUserTypes.SectionApproval;
                    }



                    var employeeManger = conn.Query<EvaluationTypeModel>("SELECT * from EmployeesExtend where ManagerCode=@employeeId ", new { employeeId }).Any();
                    if (employeeManger)
                    {
                        return (int)ApprovalUserTypes.EmployeeApproval;
                    }
                }
            }
            catch (Exception)
            {
                return 0;
            }
            return 0;
        }
        /// <summary>
        /// Ranks the employee once with GetUserType and passes that rank to the finder chosen by
        /// the category type. A category type outside the four handled ones gives an empty list.
        /// </summary>
        private List<int> GetListTargetEmploee(string ConnectionString, int categoryTypeCode, int employeeCode)
        {
            var userType = GetUserType(ConnectionString, employeeCode);
            if (categoryTypeCode == (int)EvaluationCategoryTypeEnum.SubordinatesEvaluation)
            {
                return GetTargetEmployeeForEvaluationSubordinates(ConnectionString, employeeCode, userType);
            }
            else if (categoryTypeCode == (int)EvaluationCategoryTypeEnum.PresidentsEvaluation)
            {
                return GetTargetEmployeeForEvaluationPresidents(ConnectionString, employeeCode, userType);
            }
            else if (categoryTypeCode == (int)EvaluationCategoryTypeEnum.ColleaguesOfSameDepartment)
            {
                return GetTargetEmployeeColleaguesOfSameDepartment(ConnectionString, employeeCode, userType);
            }
            else if (categoryTypeCode == (int)EvaluationCategoryTypeEnum.ColleaguesOfOtherDepartments)
            {
                return GetTargetEmployeeColleaguesOfOtherDepartment(ConnectionString, employeeCode, userType);
            }
            else
            {
                return new List<int>();
            }

        }
        /// <summary>
        /// Treats department relationships as symmetric. It returns departments that name this one
        /// as related, together with the ones this department names, and UNION drops codes found in
        /// both directions. It returns an empty list on any exception.
        /// </summary>
        private List<string> GetRelatedDepartmentCode(string ConnectionString, string departmentCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select DepartmentCode from [Appraisal].[DepartmentRelationship] where RelatedDepartmentCode=@departmentCode  union");
                    query.AppendLine(" select RelatedDepartmentCode from [Appraisal].[DepartmentRelationship] where DepartmentCode=@departmentCode");
                    return conn.Query<string>(query.ToString(), new { departmentCode }).ToList();
                }
            }
            catch (Exception)
            {
                return new List<string>();
            }
        }
        /// <summary>
        /// Returns null when no employee has this code and an empty string when the query throws.
        /// GetRelatedDepartmentCode then matches no relationship in either case, because equality
        /// with NULL or with an unmatched value selects no rows.
        /// </summary>
        private string GetDepartmentCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select emp.DepartmentCode");
                    query.AppendLine("from Employees as emp ");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<string>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The inner join gives null when the employee is missing, has no matching location, or the
        /// location's ManagerCode is null. An exception also gives null. The next four helpers
        /// follow the same pattern for division, department, section and the EmployeesExtend
        /// manager.
        /// </summary>
        private int? GetLocationMangerCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select loc.ManagerCode");
                    query.AppendLine("from Employees as emp inner join Location as loc");
                    query.AppendLine("on emp.LocationCode=loc.LocationCode");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<int?>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                int? result = null;
                return result;
            }
        }

        private int? GetDivisionMangerCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select div.ManagerCode");
                    query.AppendLine("from Employees as emp inner join Divisions as div");
                    query.AppendLine("on emp.DivisionCode=div.DivisionCode");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<int?>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                int? result = null;
                return result;
            }
        }
        private int? GetDepartmentMangerCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select dep.ManagerCode");
                    query.AppendLine("from Employees as emp inner join Departments dep ");
                    query.AppendLine("on emp.DepartmentCode=dep.DepartmentCode");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<int?>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                int? result = null;
                return result;
            }


        }
        private int? GetSectiontMangerCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select sec.ManagerCode");
                    query.AppendLine("from Employees as emp inner join Sections sec  ");
                    query.AppendLine("on emp.SectionCode=sec.SectionCode");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<int?>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                int? result = null;
                return result;
            }
        }
        /// <summary>
        /// EmployeesExtend rows are keyed by EmployeeExtendCode, which is joined to the employee's
        /// code. The ManagerCode found there is the employee's own recorded manager.
        /// </summary>
        private int? GetEmployeeMangerCode(string ConnectionString, int employeeCode)
        {
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();
                    query.AppendLine("Select empEx.ManagerCode");
                    query.AppendLine("from Employees as emp inner join EmployeesExtend empEx ");
                    query.AppendLine("on emp.EmployeeCode=empEx.EmployeeExtendCode");
                    query.AppendLine("where emp.EmployeeCode=@employeeCode");
                    var result = conn.Query<int?>(query.ToString(), new { employeeCode }).FirstOrDefault();
                    return result;
                }
            }
            catch (Exception)
            {
                int? result = null;
                return result;
            }
        }
        /// <summary>
        /// Finds people in the departments related to the employee's department, chosen by the
        /// employee's rank. Ranks without a branch here, such as referrer and DivisionApproval, get
        /// an empty list.
        /// </summary>
        private List<int> GetTargetEmployeeColleaguesOfOtherDepartment(string ConnectionString, int employeeCode, int userTypeCode)
        {
            List<int> employeEvaluationLst = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    var depCode = GetDepartmentCode(ConnectionString, employeeCode);
                    var relatedDepartmentCodes = GetRelatedDepartmentCode(ConnectionString, depCode);
                    // With no related department, the method returns at once, so the queries below
                    // always receive a non-empty code string.
                    if (relatedDepartmentCodes.Count == 0)
                    {
                        return employeEvaluationLst;
                    }
                    // The related codes are joined with commas so that dbo.f_split can expand them
                    // back into rows inside each query.
                    var departmentCodes = string.Join(",", relatedDepartmentCodes);
                    StringBuilder query = new StringBuilder();

                    // A department head gets the heads of the related departments. A section head
                    // gets the heads of sections in those departments, and an EmployeeApproval
                    // rank gets the direct managers recorded for their employees. Distinct drops
                    // repeated codes.
                    if (userTypeCode == (int)ApprovalUserTypes.DepartmentApproval)
                    {
                        query.AppendLine("Select ManagerCode from Departments");
                        query.AppendLine("where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ','))");
                        // Manager codes that are null or 0 are left out, so the result lists only
                        // real manager codes.
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 ");
                        return conn.Query<int>(query.ToString(), new { relatedDepartmentCodes = departmentCodes }).ToList().Distinct().ToList();
                    }

                    if (userTypeCode == (int)ApprovalUserTypes.SectionApproval)
                    {
                        query.AppendLine("Select ManagerCode from Sections");
                        query.AppendLine("where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ','))");
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 ");
                        return conn.Query<int>(query.ToString(), new { relatedDepartmentCodes = departmentCodes }).ToList().Distinct().ToList();
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.EmployeeApproval)
                    {
                        query.AppendLine("select  ManagerCode from EmployeesExtend ");
                        query.AppendLine("where EmployeeExtendCode in ( select  EmployeeCode from Employees where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ',')))");
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 ");

                        return conn.Query<int>(query.ToString(), new { relatedDepartmentCodes = departmentCodes }).ToList().Distinct().ToList();

                    }
                    // Ordinary employees get the staff of the related departments minus everyone
                    // who is a direct, section or department manager there.
                    if (userTypeCode == (int)ApprovalUserTypes.Employee)
                    {
                        query.AppendLine("Select EmployeeCode from Employees");
                        query.AppendLine("where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ','))");

                        // The NOT IN subqueries exclude null ManagerCode values. This keeps NOT IN
                        // from evaluating to unknown for every row, which would otherwise return
                        // no employees at all.
                        query.AppendLine("and EmployeeCode  not in( select  ManagerCode from EmployeesExtend ");
                        query.AppendLine("where EmployeeExtendCode in ( select  EmployeeCode from Employees where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ',')))");
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 )");

                        query.AppendLine("and EmployeeCode  not in( Select ManagerCode from Sections");
                        query.AppendLine("where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ','))");
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 )");

                        query.AppendLine("and EmployeeCode  not in(Select ManagerCode from Departments");
                        query.AppendLine("where DepartmentCode IN(SELECT val FROM dbo.f_split(@relatedDepartmentCodes, ','))");
                        query.AppendLine("and ManagerCode is not null and  ManagerCode!=0 )");

                        return conn.Query<int>(query.ToString(), new { relatedDepartmentCodes = departmentCodes }).ToList().Distinct().ToList();

                    }
                }
            }
            catch (Exception)
            {
                return employeEvaluationLst;
            }
            return employeEvaluationLst;
        }
        /// <summary>
        /// Starts from all active employees in the employee's own department, then removes the
        /// managers above the employee's rank. The employee's own code stays in that list when the
        /// employee is active. Ranks other than section head, EmployeeApproval and Employee get an
        /// empty list.
        /// </summary>
        private List<int> GetTargetEmployeeColleaguesOfSameDepartment(string ConnectionString, int employeeCode, int userTypeCode)
        {
            List<int> employeEvaluationLst = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    // Each of these five lookups opens its own connection, separate from conn. Any
                    // of them may be null, and a null one is simply not excluded below.
                    var locationMangerCode = GetLocationMangerCode(ConnectionString, employeeCode);
                    var divisionMangerCode = GetDivisionMangerCode(ConnectionString, employeeCode);
                    var departmentMangerCode = GetDepartmentMangerCode(ConnectionString, employeeCode);
                    var sectionMangerCode = GetSectiontMangerCode(ConnectionString, employeeCode);
                    var employeeMangerCode = GetEmployeeMangerCode(ConnectionString, employeeCode);

                    StringBuilder query = new StringBuilder();

                    query.AppendLine("Select EmployeeCode");
                    query.AppendLine("from Employees as emp ");
                    query.AppendLine("where  DepartmentCode in (select  DepartmentCode from Employees where EmployeeCode=@employeeCode)");
                    query.AppendLine("and emp.Active=1");


                    // Example: an Employee-ranked member of a department with active codes 5, 7
                    // and 9, where 7 is the section manager, ends with 5 and 9.
                    var emplst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();



                    // A section head excludes only the location, division and department managers,
                    // so the head's own section manager code stays in the list.
                    if (userTypeCode == (int)ApprovalUserTypes.SectionApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        // employeEvaluationLst holds the codes to exclude here. The method returns
                        // the filtered department list, not that exclusion list.
                        emplst = emplst.Where(x => !employeEvaluationLst.Contains(x)).ToList();
                        return emplst;

                    }
                    if (userTypeCode == (int)ApprovalUserTypes.EmployeeApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        if (sectionMangerCode != null)
                        {
                            employeEvaluationLst.Add(sectionMangerCode.Value);
                        }
                        emplst = emplst.Where(x => !employeEvaluationLst.Contains(x)).ToList();
                        return emplst;
                    }
                    // Ordinary employees exclude all five manager levels above them, including
                    // their direct manager from EmployeesExtend.
                    if (userTypeCode == (int)ApprovalUserTypes.Employee)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        if (sectionMangerCode != null)
                        {
                            employeEvaluationLst.Add(sectionMangerCode.Value);
                        }
                        if (employeeMangerCode != null)
                        {
                            employeEvaluationLst.Add(employeeMangerCode.Value);
                        }
                        emplst = emplst.Where(x => !employeEvaluationLst.Contains(x)).ToList();
                        return emplst;
                    }
                }
            }
            catch (Exception)
            {
                return employeEvaluationLst;
            }

            return employeEvaluationLst;
        }
        /// <summary>
        /// Returns the managers above the employee's rank, each taken from the employee's own
        /// placement. It runs no query for reports. Null manager codes are skipped and repeats are
        /// kept, so someone who manages two levels appears twice. A referrer rank, or a rank of 0,
        /// gets an empty list.
        /// </summary>
        private List<int> GetTargetEmployeeForEvaluationSubordinates(string ConnectionString, int employeeCode, int userTypeCode)
        {
            List<int> employeEvaluationLst = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    var locationMangerCode = GetLocationMangerCode(ConnectionString, employeeCode);
                    var divisionMangerCode = GetDivisionMangerCode(ConnectionString, employeeCode);
                    var departmentMangerCode = GetDepartmentMangerCode(ConnectionString, employeeCode);
                    var sectionMangerCode = GetSectiontMangerCode(ConnectionString, employeeCode);
                    var employeeMangerCode = GetEmployeeMangerCode(ConnectionString, employeeCode);

                    // Example: a division head gets only the location manager, while a section
                    // head gets the location, division and department managers, in that order.
                    if (userTypeCode == (int)ApprovalUserTypes.DivisionApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        return employeEvaluationLst;
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.DepartmentApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        return employeEvaluationLst;
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.SectionApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        return employeEvaluationLst;
                    }

                    if (userTypeCode == (int)ApprovalUserTypes.EmployeeApproval)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        if (sectionMangerCode != null)
                        {
                            employeEvaluationLst.Add(sectionMangerCode.Value);
                        }
                        return employeEvaluationLst;
                    }
                    // Ordinary employees get all five managers, ending with their direct manager
                    // from EmployeesExtend.
                    if (userTypeCode == (int)ApprovalUserTypes.Employee)
                    {
                        if (locationMangerCode != null)
                        {
                            employeEvaluationLst.Add(locationMangerCode.Value);
                        }
                        if (divisionMangerCode != null)
                        {
                            employeEvaluationLst.Add(divisionMangerCode.Value);
                        }
                        if (departmentMangerCode != null)
                        {
                            employeEvaluationLst.Add(departmentMangerCode.Value);
                        }
                        if (sectionMangerCode != null)
                        {
                            employeEvaluationLst.Add(sectionMangerCode.Value);
                        }
                        if (employeeMangerCode != null)
                        {
                            employeEvaluationLst.Add(employeeMangerCode.Value);
                        }
                        return employeEvaluationLst;
                    }
                }
            }
            catch (Exception)
            {
                return employeEvaluationLst;
            }

            return employeEvaluationLst;
        }

        /// <summary>
        /// Returns the active employees in the unit that this employee manages at the level given
        /// by the rank. The employee code is matched against that unit's ManagerCode. Ranks without
        /// a branch, such as Employee or 0, get an empty list.
        /// </summary>
        private List<int> GetTargetEmployeeForEvaluationPresidents(string ConnectionString, int employeeCode, int userTypeCode)
        {
            List<int> employeEvaluationLst = new List<int>();
            try
            {
                using (IDbConnection conn = new SqlConnection(ConnectionString))
                {
                    StringBuilder query = new StringBuilder();

                    query.AppendLine("Select EmployeeCode");
                    query.AppendLine("from Employees as emp ");
                    // Only the join and the manager condition differ between branches. Each branch
                    // appends its lines to the shared SELECT prefix and returns straight away, so
                    // no two branches ever add to the same query.
                    if (userTypeCode == (int)ApprovalUserTypes.referrer)
                    {
                        query.AppendLine("inner join Location as loc");
                        query.AppendLine("on emp.LocationCode=loc.LocationCode");
                        query.AppendLine("where loc.ManagerCode=@employeeCode");
                        query.AppendLine("and emp.Active=1");
                        employeEvaluationLst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();
                        return employeEvaluationLst;
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.DivisionApproval)
                    {
                        query.AppendLine("inner join Divisions as div");
                        query.AppendLine("on emp.DivisionCode=div.DivisionCode");
                        query.AppendLine("where div.ManagerCode=@employeeCode");
                        query.AppendLine("and emp.Active=1");
                        employeEvaluationLst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();
                        return employeEvaluationLst;
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.DepartmentApproval)
                    {
                        query.AppendLine("inner join Departments as dep");
                        query.AppendLine("on emp.DepartmentCode=dep.DepartmentCode");
                        query.AppendLine("where dep.ManagerCode=@employeeCode");
                        query.AppendLine("and emp.Active=1");
                        employeEvaluationLst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();
                        return employeEvaluationLst;
                    }

                    if (userTypeCode == (int)ApprovalUserTypes.SectionApproval)
                    {
                        query.AppendLine("inner join Sections as sec");
                        query.AppendLine("on emp.SectionCode=sec.SectionCode");
                        query.AppendLine("where sec.ManagerCode=@employeeCode");
                        query.AppendLine("and emp.Active=1");
                        employeEvaluationLst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();
                        return employeEvaluationLst;
                    }
                    if (userTypeCode == (int)ApprovalUserTypes.EmployeeApproval)
                    {
                        // An EmployeeApproval rank gets the active employees whose EmployeesExtend
                        // row names this employee as their manager.
                        query.AppendLine("inner join EmployeesExtend as empEx");
                        query.AppendLine("on emp.EmployeeCode=empEx.EmployeeExtendCode");
                        query.AppendLine("where empEx.ManagerCode=@employeeCode");
                        query.AppendLine("and emp.Active=1");
                        employeEvaluationLst = conn.Query<int>(query.ToString(), new { employeeCode }).ToList();
                        return employeEvaluationLst;
                    }
                }
            }
            catch (Exception)
            {
                return employeEvaluationLst;
            }
            // Also reached when a rank matches no branch. The list is still empty at that point.
            return employeEvaluationLst;

        }
        #endregion
    }
}
