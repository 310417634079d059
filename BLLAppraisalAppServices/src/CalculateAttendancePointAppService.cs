/*
 * Recalculates attendance points for one evaluation type and period, and reads back the stored
 * results. CalculateAttendancePoint clears earlier rows for the type and period and finds the
 * points setup linked through a category that uses the setup-table method. It then loads raw
 * attendance, approved time permissions and penalties with Dapper queries over the connection
 * string passed in. Each employee enrolled in the evaluation is scored month by month against the
 * setup's vacation, late/short, missing-fingerprint, time-permission and penalty rules, and each
 * matched rule is added and committed through the unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Dapper;
using System.Transactions;


using Domain.Appraisal.Services;
using Domain.Appraisal.DomainModels;

using DALTATOArchitectureBase.Domain.Repositories;
using Domain.Appraisal;


namespace BLL.Appraisal.AppServices
{
    /// <summary>
    /// Combines repository reads, which go through the injected unit of work, with raw SQL reads
    /// that open their own SqlConnection from the caller's connection string. Results are written
    /// as TimeAttendanceEvaluation rows keyed by evaluation type, period, employee, year and month.
    /// </summary>
    public class CalculateAttendancePointAppService : ICalculateAttendancePointAppService
    {
        #region Prop
        /// <summary>
        /// Commit on this unit of work saves each added evaluation record, and its return value is
        /// summed into the row count that CalculateAttendancePoint returns.
        /// </summary>
        private readonly IAppraisalUoW _appraisalUoW;
        /// <summary>
        /// Used only to add new evaluation records and to remove the earlier ones by their codes
        /// before recalculating.
        /// </summary>
        private readonly ICalculateAttendancePointDomainService _calculateAttendancePointDomainService;
        private readonly IRepository<TimeAttendanceEvaluation> _timeAttendanceEvaluationRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<EvaluationPeriod> _evaluationPeriod;
        private readonly IRepository<EvaluationType> _evaluationType;
        private readonly IRepository<EvaluationTypeCategory> _evaluationTypeCategory;
        private readonly IRepository<EmployeeEvaluation> _employeeEvaluation;
        /// <summary>
        /// Supplies the point setup whose rule lists (vacations, short and late, missing
        /// fingerprints, time permissions, penalties) drive the scoring loops.
        /// </summary>
        private readonly IAttendancePointSetupAppService _attendancePointSetupAppService;
        #endregion
        #region Cnstr
        /// <summary>
        /// All collaborators are injected and stored unchanged, so the repositories and the domain
        /// service share the one unit of work that Commit saves.
        /// </summary>
        public CalculateAttendancePointAppService(IAppraisalUoW appraisalUoW
            , ICalculateAttendancePointDomainService calculateAttendancePointDomainService
            , IRepository<Employee> employeeRepository
            , IRepository<TimeAttendanceEvaluation> timeAttendanceEvaluationRepository
            , IRepository<EvaluationType> evaluationType
            , IRepository<EvaluationTypeCategory> evaluationTypeCategory
            , IRepository<EvaluationPeriod> evaluationPeriod
            , IRepository<EmployeeEvaluation> employeeEvaluation
            ,IAttendancePointSetupAppService attendancePointSetupAppService
            )
        {
            this._appraisalUoW = appraisalUoW;
            this._calculateAttendancePointDomainService = calculateAttendancePointDomainService;
            this._employeeRepository = employeeRepository;
            this._timeAttendanceEvaluationRepository = timeAttendanceEvaluationRepository;
            this._evaluationType = evaluationType;
            this._evaluationPeriod = evaluationPeriod;
            this._evaluationTypeCategory = evaluationTypeCategory;
            this._employeeEvaluation = employeeEvaluation;
            this._attendancePointSetupAppService = attendancePointSetupAppService;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the summed Commit results for all records added, -1 when a setup-table category
        /// exists but its setup cannot be loaded, and 0 when the type is unknown or no category
        /// uses the setup-table method. Rows already stored for the type and period are removed
        /// before any of these checks.
        /// </summary>
        public int CalculateAttendancePoint(string connection, Models.Appraisal.TimeAttendanceEvaluationModel attendanceEvaluation)
        {
            Int32 rows = 0;
            Int32 evaluationTypeCode = attendanceEvaluation.EvaluationTypeCode;
            Int32 evaluationPeriodCode = attendanceEvaluation.EvaluationPeriodCode;

            #region Check is exist 
            // A recalculation keeps the original creator: the incoming Created values become the
            // Modified values, and the creation fields are then copied back from the first
            // existing row.
            if (
                _timeAttendanceEvaluationRepository.GetAll().Any(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode))
            {
                // These three assignments must come before the creation fields are overwritten at
                // the following lines, or the modification stamp would receive the old creation
                // data.
                attendanceEvaluation.ModifiedBy = attendanceEvaluation.CreatedBy;
                attendanceEvaluation.ModificationDate = attendanceEvaluation.CreationDate;
                attendanceEvaluation.ModificationDateHijri = attendanceEvaluation.CreationDateHijri;
                var record = _timeAttendanceEvaluationRepository.GetAll().FirstOrDefault(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode);
                attendanceEvaluation.CreationDate = record.CreationDate;
                attendanceEvaluation.CreationDateHijri = record.CreationDateHijri;
                attendanceEvaluation.CreatedBy = record.CreatedBy;

                // Every stored row for this type and period is queued for removal, so the loops
                // below rebuild the full set rather than merging with old results.
                List<int> deleteList = _timeAttendanceEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.TimeAttendanceEvaluationCode).ToList();
                _calculateAttendancePointDomainService.RemoveRange(deleteList);
            }
            #endregion

            // SingleOrDefault gives null when no type has this code, in which case nothing is
            // calculated and the method returns rows, which is 0.
            var type = _evaluationType.GetAll().SingleOrDefault(p => p.EvaluationTypeCode == evaluationTypeCode);
            // AppraisalCategory is loaded eagerly because the calculation-method check below reads
            // it on every category.
            var catCalculations = _evaluationTypeCategory.GetAllIncluding(p => p.AppraisalCategory).Where(p => p.EvaluationTypeCode == evaluationTypeCode).ToList();
            if (type != null)
            {
                // Only categories computed from a setup table lead to point calculation; other
                // calculation methods leave the method returning 0.
                if (catCalculations.Any(p => p.AppraisalCategory.CalculationMethodCode == (Int32)Models.Appraisal.AppraisalCategoryCalculations.SetupTable))
                {
                    // When several categories use the setup table, the setup code of the first one
                    // is used. A null setup code becomes 0 through GetValueOrDefault before the
                    // lookup.
                    Int32? attendancePointSetupCode = catCalculations.Where(p => p.AppraisalCategory.CalculationMethodCode == (Int32)Models.Appraisal.AppraisalCategoryCalculations.SetupTable).Select(p => p.AttendancePointSetupCode).FirstOrDefault();
                    var attendancePointSetupModel = _attendancePointSetupAppService.GetById(attendancePointSetupCode.GetValueOrDefault());
                    if (attendancePointSetupModel != null)
                    {

                        //Get Month And Year By Period Code
                        var lstPeriodMonths = _evaluationPeriod.GetAllIncluding(p => p.EvaluationPeriodMonths).FirstOrDefault(p => p.EvaluationPeriodCode == evaluationPeriodCode).EvaluationPeriodMonths.ToList();

                        //Get All Employees In EmployeeEvaluation For each evaluation Type and Evaluation Period
                        var employeeCodes = _employeeEvaluation.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode).Select(p => p.EmployeeCode).ToList();

                        //Get List Of Months 
                        var lstYear = lstPeriodMonths.Select(p => p.Year).Distinct().ToList();
                        // A period can span at most two calendar years here. With months 11 and 12
                        // of year Y and months 1 and 2 of year Y+1, Year1 is Y with months 11,12
                        // and Year2 is Y+1 with months 1,2. With three or more distinct years both
                        // month lists stay empty and no attendance is read.
                        int Year1 = 0;
                        // Year2 stays 0 for a single-year period, and GetAllAttendance reads the
                        // second month list only when the year it receives is above 0.
                        int Year2 = 0;
                        List<int> lstMonths1 = new List<int>();
                        List<int> lstMonths2 = new List<int>();
                        if (lstYear.Count == 1)
                        {
                            Year1 = lstYear[0];
                            lstMonths1 = lstPeriodMonths.Where(p => p.Year == Year1).Select(p => p.Month).ToList();
                        }
                        else if (lstYear.Count == 2)
                        {
                            Year1 = lstYear[0];
                            Year2 = lstYear[1];
                            lstMonths1 = lstPeriodMonths.Where(p => p.Year == Year1).Select(p => p.Month).ToList();
                            lstMonths2 = lstPeriodMonths.Where(p => p.Year == Year2).Select(p => p.Month).ToList();
                        }

                        #region Get Employee Attendance
                        // Raw attendance is queried only when one of the rule lists that consumes
                        // it is non-empty; otherwise the list stays empty and those loops find no
                        // matches.
                        List<Models.Appraisal.TimeAttendanceModel> timeAttendances = new List<Models.Appraisal.TimeAttendanceModel>();
                        if (attendancePointSetupModel.AttendancePointVacations.Count > 0
                            || attendancePointSetupModel.AttendancePointShortAndLate.Count > 0 ||
                            attendancePointSetupModel.AttendancePointMissingFingerprints.Count > 0)
                            timeAttendances = GetAllAttendance(connection,employeeCodes, Year1, Year2, lstMonths1, lstMonths2);
                        #endregion

                        #region Get TimePermissions
                        // Time permissions are read for all periods of the listed employees and
                        // filtered by month and year in memory inside the employee loop.
                        List<Models.Appraisal.TimeAttendanceModel> timePermissions = new List<Models.Appraisal.TimeAttendanceModel>();
                        if (attendancePointSetupModel.AttendancePointTimePermissions.Count > 0)
                            timePermissions = GetAllTimePermissions(connection,employeeCodes);
                        #endregion

                        #region Get Penalties
                        // Penalties, like time permissions, are fetched once for all employees and
                        // narrowed per employee and month later.
                        List<Models.Appraisal.TimeAttendanceModel> timePenalties = new List<Models.Appraisal.TimeAttendanceModel>();
                        if (attendancePointSetupModel.AttendancePointPenalties.Count > 0)
                            timePenalties = GetAllPenalties(connection,employeeCodes);
                        #endregion

                        // Each employee listed in EmployeeEvaluation for this type and period is
                        // scored, even one with no attendance data, who then simply adds no
                        // records.
                        foreach (Int32 employeeCode in employeeCodes)
                        {

                            // These counters are reset per employee but accumulate across all
                            // months of the period, so the exemption allowance applies to the
                            // whole period rather than to each month.
                            Int32 exemptionCountOfVacations = 0;
                            Int32 exemptionCountOfTimePermissions = 0;
                            Int32 exemptionCountOfPenalties = 0;
                            Int32 exemptionCountOfMissingFingerPrintsComeIn = 0;
                            Int32 exemptionCountOfMissingFingerPrintsComeInGoOut = 0;

                            // Months are processed in the order the period stores them, which
                            // fixes the order in which the cumulative exemption counters grow.
                            foreach (Domain.Appraisal.DomainModels.EvaluationPeriodMonth periodMonths in lstPeriodMonths)
                            {
                                // Attendance rows carry Year and Month only because
                                // GetAllAttendance stamps them from the table each row came from.
                                var timeatt = timeAttendances.Where(p => p.EmployeeCode == employeeCode && p.Year == periodMonths.Year && p.Month == periodMonths.Month).ToList();
                                // One output object per employee and month carries the shared keys
                                // and audit fields; each matched rule below overwrites its scoring
                                // fields before it is added.
                                TimeAttendanceEvaluation timeAttendancePeriodOutput = new TimeAttendanceEvaluation()
                                {
                                    EvaluationTypeCode = evaluationTypeCode,
                                    EvaluationPeriodCode = evaluationPeriodCode,
                                    EmployeeCode = employeeCode,
                                    Year = periodMonths.Year,
                                    Month = periodMonths.Month,
                                    CreatedBy = attendanceEvaluation.CreatedBy,
                                    CreationDate = attendanceEvaluation.CreationDate,
                                    CreationDateHijri = attendanceEvaluation.CreationDateHijri,
                                    ModifiedBy = attendanceEvaluation.ModifiedBy,
                                    ModificationDate = attendanceEvaluation.ModificationDate,
                                    ModificationDateHijri = attendanceEvaluation.ModificationDateHijri,
                                };

                                #region AttendancePointVacations
                                if (attendancePointSetupModel.AttendancePointVacations.Count > 0)
                                {
                                    foreach (Models.Appraisal.AttendancePointVacationModel item in attendancePointSetupModel.AttendancePointVacations)
                                    {
                                        int vacationCode = item.VacationTypeId;
                                        int exemptionCount = item.Exemption;
                                        double points = item.Points;
                                        // The running vacation counter is shared by all vacation
                                        // types, while each type compares it with its own
                                        // Exemption. With Exemption 2, a count of 1 in the first
                                        // month gives 1 <= 2, so Exemption is true; 2 more in the
                                        // next month give 3 <= 2, so it is false.
                                        int count = timeatt.Count(p => p.VacationCode == vacationCode);
                                        exemptionCountOfVacations += count;
                                        if (count > 0)
                                        {
                                            timeAttendancePeriodOutput.CountInMonth = count;
                                            timeAttendancePeriodOutput.ExemptionCount = exemptionCount;
                                            timeAttendancePeriodOutput.DefaultPoints = points;
                                            timeAttendancePeriodOutput.CategoryId = 1; //Vactions
                                            timeAttendancePeriodOutput.Exemption = exemptionCountOfVacations <= exemptionCount;
                                            // Points scale linearly with occurrences: 0.5 points
                                            // per vacation and a count of 3 give 1.5.
                                            timeAttendancePeriodOutput.Points = points * count;
                                            timeAttendancePeriodOutput.Notes = "Vacation Code" + vacationCode;
                                            _calculateAttendancePointDomainService.Add(timeAttendancePeriodOutput);
                                            // Committing after every Add saves each matched rule
                                            // immediately, and the count Commit returns is added
                                            // to the method result.
                                            rows += _appraisalUoW.Commit();
                                        }
                                    }
                                }
                                #endregion @end
                                #region AttendancePointShortAndLate
                                if (attendancePointSetupModel.AttendancePointShortAndLate.Count > 0)
                                {
                                    foreach (Models.Appraisal.AttendancePointShortAndLateModel item in attendancePointSetupModel.AttendancePointShortAndLate)
                                    {
                                        int minuteFrom = item.MinuteFrom;
                                        int minuteTo = item.MinuteTo;
                                        double points = item.Points;
                                        int categoryId = 0;
                                        int count = 0;
                                        // TypeCode 1 matches late arrival minutes and TypeCode 2
                                        // matches short minutes, both inclusive at MinuteFrom and
                                        // MinuteTo. Any other TypeCode leaves count at 0, so
                                        // nothing is recorded for that rule.
                                        if (item.TypeCode == 1)
                                            count = timeatt
                                                .Count(p => p.ComeLateMinutes >= minuteFrom && p.ComeLateMinutes <= minuteTo);
                                        else if (item.TypeCode == 2)
                                            count = timeatt
                                                .Count(p => p.ShortMinutes >= (double)minuteFrom && p.ShortMinutes <= (double)minuteTo);

                                        if (count > 0)
                                        {
                                            // The notes list every matched minute value. Two late
                                            // arrivals of 12 and 20 minutes within a 10 to 30 band
                                            // give "Come Late Minutes ( 12,20 )".
                                            string notes = string.Empty;
                                            if (item.TypeCode == 1)
                                            {
                                                categoryId = 4; //Come Late Minutes
                                                List<int?> execs = timeatt
                                              .Where(p => p.ComeLateMinutes >= minuteFrom && p.ComeLateMinutes <= minuteTo).Select(p => p.ComeLateMinutes).ToList();
                                                notes = "Come Late Minutes ( " + string.Join(",", execs) + " )";
                                            }
                                            else if (item.TypeCode == 2)
                                            {
                                                categoryId = 5;//Short Minutes
                                                List<double?> execs = timeatt
                                               .Where(p => p.ShortMinutes >= (double)minuteFrom && p.ShortMinutes <= (double)minuteTo).Select(p => p.ShortMinutes).ToList();
                                                notes = "Short Minutes ( " + string.Join(",", execs) + " )";
                                            }

                                            timeAttendancePeriodOutput.CountInMonth = count;
                                            // Late and short minutes have no exemption allowance,
                                            // so ExemptionCount is 0 and Exemption is always false
                                            // for these records.
                                            timeAttendancePeriodOutput.ExemptionCount = 0;
                                            timeAttendancePeriodOutput.DefaultPoints = points;
                                            timeAttendancePeriodOutput.CategoryId = categoryId;
                                            timeAttendancePeriodOutput.Exemption = false;
                                            timeAttendancePeriodOutput.Points = points * count;
                                            // The band bounds are appended straight after the
                                            // closing parenthesis with no separator.
                                            timeAttendancePeriodOutput.Notes = notes + "Minute From " + minuteFrom + " Minutes  To " + minuteTo + " Minutes ";
                                            _calculateAttendancePointDomainService.Add(timeAttendancePeriodOutput);
                                            rows += _appraisalUoW.Commit();
                                        }
                                    }
                                }
                                #endregion
                                #region AttendancePointMissingFingerprints
                                if (attendancePointSetupModel.AttendancePointMissingFingerprints.Count > 0)
                                {
                                    foreach (Models.Appraisal.AttendancePointMissingFingerprintModel item in attendancePointSetupModel.AttendancePointMissingFingerprints)
                                    {
                                        int missingFingerprintCode = item.MissingFingerprintCode;
                                        double points = item.Points;
                                        int exemptionCount = item.Exemption;
                                        int count = 0;

                                        // Missing-fingerprint code 1 checks the arrival time and
                                        // any other code checks the departure time. Only records
                                        // with VacationCode 0 count, which keeps days that carry a
                                        // vacation code out of the tally.
                                        if (missingFingerprintCode == 1)
                                        {
                                            count = timeatt.Count(p => p.VacationCode == 0 && p.AcTimeIn == "");
                                            // Arrival and departure misses keep separate running
                                            // counters, so each compares against the exemption
                                            // allowance of its own rule kind.
                                            exemptionCountOfMissingFingerPrintsComeIn += count;
                                        }
                                        else
                                        {
                                            count = timeatt.Count(p => p.VacationCode == 0 && p.AcTimeOut == "");
                                            exemptionCountOfMissingFingerPrintsComeInGoOut += count;
                                        }

                                        if (count > 0)
                                        {
                                            if (missingFingerprintCode == 1)
                                            {
                                                timeAttendancePeriodOutput.Exemption = exemptionCountOfMissingFingerPrintsComeIn <= exemptionCount;
                                                timeAttendancePeriodOutput.CategoryId = 6;//Missing Fingerprints Come In
                                            }
                                            else
                                            {
                                                timeAttendancePeriodOutput.Exemption = exemptionCountOfMissingFingerPrintsComeInGoOut <= exemptionCount;
                                                timeAttendancePeriodOutput.CategoryId = 7;//Missing Fingerprints Go out
                                            }

                                            timeAttendancePeriodOutput.CountInMonth = count;
                                            timeAttendancePeriodOutput.ExemptionCount = exemptionCount;
                                            timeAttendancePeriodOutput.DefaultPoints = points;
                                            timeAttendancePeriodOutput.Points = points * count;
                                            timeAttendancePeriodOutput.Notes = "Missing Finger print ";
                                            _calculateAttendancePointDomainService.Add(timeAttendancePeriodOutput);
                                            rows += _appraisalUoW.Commit();
                                        }
                                    }
                                }
                                #endregion
                                #region AttendancePointTimePermissions
                                if (attendancePointSetupModel.AttendancePointTimePermissions.Count > 0)
                                {
                                    foreach (Models.Appraisal.AttendancePointTimePermissionModel item in attendancePointSetupModel.AttendancePointTimePermissions)
                                    {
                                        int timePermissionCode = item.TimePermissionCode;
                                        int exemptionCount = item.Exemption;
                                        double points = item.Points;
                                        // Permissions are matched on employee, month, year and
                                        // permission code; the query that loaded them has already
                                        // limited them to Approved2 = 1.
                                        var timepermission = timePermissions.Where(p => p.EmployeeCode == employeeCode && p.Month == periodMonths.Month && p.Year == periodMonths.Year && p.TimePermissionCode == timePermissionCode).ToList();

                                        int count = timepermission.Count();
                                        // As with vacations, the running counter spans every
                                        // permission code of this employee across the period.
                                        exemptionCountOfTimePermissions += count;
                                        if (count > 0)
                                        {
                                            timeAttendancePeriodOutput.CountInMonth = count;
                                            timeAttendancePeriodOutput.ExemptionCount = exemptionCount;
                                            timeAttendancePeriodOutput.DefaultPoints = points;
                                            timeAttendancePeriodOutput.CategoryId = 3; //Time Permission
                                            timeAttendancePeriodOutput.Exemption = exemptionCountOfTimePermissions <= exemptionCount;
                                            timeAttendancePeriodOutput.Points = points * count;
                                            timeAttendancePeriodOutput.Notes = "Time Permission Code " + timePermissionCode;
                                            _calculateAttendancePointDomainService.Add(timeAttendancePeriodOutput);
                                            rows += _appraisalUoW.Commit();
                                        }
                                    }
                                }
                                #endregion
                                #region AttendancePointPenalties
                                if (attendancePointSetupModel.AttendancePointPenalties.Count > 0)
                                {
                                    foreach (Models.Appraisal.AttendancePointPenaltyModel item in attendancePointSetupModel.AttendancePointPenalties)
                                    {
                                        int penaltyCode = item.PenaltyCode;
                                        int exemptionCount = item.Exemption;
                                        double points = item.Points;
                                        // Penalties are matched on employee, month, year and
                                        // penalty code, using the Year and Month aliases set in
                                        // GetAllPenalties.
                                        var tempPen = timePenalties.Where(p => p.EmployeeCode == employeeCode && p.Month == periodMonths.Month && p.Year == periodMonths.Year && p.PenaltyCode == penaltyCode).ToList();
                                        int count = tempPen.Count();
                                        // All penalty codes of one employee share this running
                                        // counter across the period, compared with each code's own
                                        // Exemption.
                                        exemptionCountOfPenalties += count;
                                        if (count > 0)
                                        {
                                            timeAttendancePeriodOutput.CountInMonth = count;
                                            timeAttendancePeriodOutput.ExemptionCount = exemptionCount;
                                            timeAttendancePeriodOutput.DefaultPoints = points;
                                            timeAttendancePeriodOutput.CategoryId = 2; //Penalties
                                            timeAttendancePeriodOutput.Exemption = exemptionCountOfPenalties <= exemptionCount;
                                            timeAttendancePeriodOutput.Points = points * count;
                                            timeAttendancePeriodOutput.Notes = "Penalty Code " + penaltyCode;
                                            _calculateAttendancePointDomainService.Add(timeAttendancePeriodOutput);
                                            rows += _appraisalUoW.Commit();
                                        }
                                    }
                                }
                                #endregion
                            }//end foreach
                        }//end foreach
                    }
                    else
                        return -1;
                }
            }
            return rows;
        }

        /// <summary>
        /// Returns the stored evaluation rows for one type and period with the employee name added.
        /// The join is an inner join on EmployeeCode, so a row whose employee code has no Employee
        /// record is left out.
        /// </summary>
        public List<Models.Appraisal.TimeAttendanceEvaluationModel> GetAttendanceEvaluationDetails(Int32 evaluationTypeCode, Int32 evaluationPeriodCode, Models.Base.Languages languageId)
        {

            var allEmployees = _employeeRepository.GetAll();
            var timeAttendanceEvaluations = _timeAttendanceEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode);
            // languageId 1 selects Arabic_Name; every other language value selects Name.
            return timeAttendanceEvaluations.AsQueryable().Join(allEmployees, timeAttendance => timeAttendance.EmployeeCode, employee => employee.EmployeeCode, (timeAttendance, employee) => new Models.Appraisal.TimeAttendanceEvaluationModel
            {
                TimeAttendanceEvaluationCode = timeAttendance.TimeAttendanceEvaluationCode,
                EmployeeCode = timeAttendance.EmployeeCode,
                EmployeeName = (Int32)languageId == 1 ? employee.Arabic_Name : employee.Name,
                EvaluationTypeCode = timeAttendance.EvaluationTypeCode,
                Year = timeAttendance.Year,
                Month = timeAttendance.Month,
                CategoryId = timeAttendance.CategoryId,
                CreationDate = timeAttendance.CreationDate,
                CreationDateHijri = timeAttendance.CreationDateHijri,
                CountInMonth = timeAttendance.CountInMonth,
                EvaluationPeriodCode = timeAttendance.EvaluationPeriodCode,
                DefaultPoints = timeAttendance.DefaultPoints,
                Points = timeAttendance.Points,
                ExemptionCount = timeAttendance.ExemptionCount,
                Exemption = timeAttendance.Exemption,
                Notes = timeAttendance.Notes,
                CreatedBy = timeAttendance.CreatedBy,
                ModificationDate = timeAttendance.ModificationDate,
                ModificationDateHijri = timeAttendance.ModificationDateHijri,
                ModifiedBy = timeAttendance.ModifiedBy,
            }).ToList();
        }
        /// <summary>
        /// Returns the same stored rows as the details method but without an employee name, mapped
        /// by AutoMapper's static Mapper, which must already hold a map between the entity and the
        /// model list types.
        /// </summary>
        public List<Models.Appraisal.TimeAttendanceEvaluationModel> GetAttendanceEvaluation(Int32 evaluationTypeCode, Int32 evaluationPeriodCode)
        {

            return AutoMapper.Mapper.Map<List<TimeAttendanceEvaluation>, List<Models.Appraisal.TimeAttendanceEvaluationModel>>(_timeAttendanceEvaluationRepository.GetAll().Where(p => p.EvaluationTypeCode == evaluationTypeCode && p.EvaluationPeriodCode == evaluationPeriodCode).ToList());
        }
        /// <summary>
        /// Attendance is stored in one table per month, so each month is read from its own table
        /// and the rows are stamped with the year and month of that table. Results of the first
        /// year come before those of the second.
        /// </summary>
        public List<Models.Appraisal.TimeAttendanceModel> GetAllAttendance(string connection,List<int> employeeCodes,int year1,int year2,List<int> lstMonths1,List<int> lstMonths2)
        {
            List<Models.Appraisal.TimeAttendanceModel> timeAttendances = new List<Models.Appraisal.TimeAttendanceModel>();
            int year = year1;
            foreach (int month in lstMonths1)
            {
                List<Models.Appraisal.TimeAttendanceModel> timeatt = new List<Models.Appraisal.TimeAttendanceModel>();
                // The month is zero-padded to two digits: year Y and month 3 give the table name
                // TimeAttendY03.
                string tableName = "TimeAttend" + year + month.ToString("00");
                // A failure while reading a month's table is caught and that month adds no rows,
                // so the remaining months are still read.
                try
                {
                    timeatt = GetEmployeeAttendance(connection, tableName, employeeCodes);
                    // The lambda reads the local year, which holds year1 for the whole first loop
                    // and is only reassigned before the second loop starts.
                    timeatt.ForEach(p => { p.Year = year; });
                    timeatt.ForEach(p => { p.Month = month; });
                }
                catch (Exception ex) { }
                timeAttendances.AddRange(timeatt);
            }
            // A year2 of 0 means a single-year period, and lstMonths2 is then not read.
            if (year2 > 0)
            {
                year = year2;
                foreach (int month in lstMonths2)
                {
                    string tableName = "TimeAttend" + year + month.ToString("00");
                    List<Models.Appraisal.TimeAttendanceModel> timeatt = new List<Models.Appraisal.TimeAttendanceModel>();
                    try
                    {
                        timeatt = GetEmployeeAttendance(connection,tableName, employeeCodes);
                        timeatt.ForEach(p => { p.Year = year; });
                        timeatt.ForEach(p => { p.Month = month; });
                    }
                    catch (Exception ex) { }
                    timeAttendances.AddRange(timeatt);
                }
            }
            return timeAttendances;
        }
        /// <summary>
        /// The employee codes are joined into one comma-separated parameter, and the query hands
        /// that string and the ',' separator to dbo.f_split for the IN filter. An empty code list
        /// yields an empty parameter string.
        /// </summary>
        public List<Models.Appraisal.TimeAttendanceModel> GetEmployeeAttendance(string connection, string tableName, List<int> lstEmployeeCodes)
        {
            string lstEmployees = string.Join(",", lstEmployeeCodes);
            using (IDbConnection db = new SqlConnection(connection))
            {

                StringBuilder stb = new StringBuilder();
                // The table name cannot be a query parameter, so it is concatenated in brackets;
                // doubling any ']' keeps the name inside the quoted identifier.
                stb.AppendLine(" SELECT *  FROM dbo.[" + tableName.Replace("]", "]]") + "] as timeAtt  where timeAtt.EmployeeCode IN(SELECT val FROM dbo.f_split(@employeeCodes, ',')) ");
                // Dapper maps result columns by name onto TimeAttendanceModel, so only columns
                // whose names match model properties are filled.
                return db.Query<Models.Appraisal.TimeAttendanceModel>(stb.ToString(), new { employeeCodes = lstEmployees }).ToList();
            }
        }
        public List<Models.Appraisal.TimeAttendanceModel> GetAllPenalties(string connection, List<int> lstEmployeeCodes)
        {
            string lstEmployees = string.Join(",", lstEmployeeCodes);
            using (IDbConnection db = new SqlConnection(connection))
            {

                StringBuilder stb = new StringBuilder();
                // PYear and Period are aliased to Year and Month so that Dapper fills the same
                // properties the in-memory matching uses. No period filter is applied here.
                stb.AppendLine(" SELECT PenaltyCode,PYear as Year,Period as Month,EmployeeCode  FROM dbo.Penalties   where EmployeeCode IN(SELECT val FROM dbo.f_split(@employeeCodes, ','))");
                return db.Query<Models.Appraisal.TimeAttendanceModel>(stb.ToString(), new { employeeCodes = lstEmployees }).ToList();
            }
        }
        public List<Models.Appraisal.TimeAttendanceModel> GetAllTimePermissions(string connection, List<int> lstEmployeeCodes)
        {
            string lstEmployees = string.Join(",", lstEmployeeCodes);
            using (IDbConnection db = new SqlConnection(connection))
            {

                StringBuilder stb = new StringBuilder();
                // Only rows with Approved2 = 1 are read, with the same Year and Month aliases as
                // the penalty query.
                stb.AppendLine(" SELECT TimePermissionCode,PYear as Year,Period as Month,EmployeeCode  FROM dbo.TimePermissions where EmployeeCode IN(SELECT val FROM dbo.f_split(@employeeCodes, ',')) and Approved2=1  ");
                return db.Query<Models.Appraisal.TimeAttendanceModel>(stb.ToString(), new { employeeCodes = lstEmployees }).ToList();
            }
        }
        /// <summary>
        /// Counts approved permissions of one code for one employee in one month and year. COUNT
        /// returns a single row, and FirstOrDefault yields 0 if no row comes back.
        /// </summary>
        public Int32 GetTimePermissions(string connection, Int32 month, Int32 year, Int32 employeeCode, Int32 timePermissionCode)
        {
            using (IDbConnection db = new SqlConnection(connection))
            {

                StringBuilder stb = new StringBuilder();
                stb.AppendLine(" SELECT Count(TimePermissionCode)  FROM dbo.TimePermissions   where EmployeeCode = @EmployeeCode and Approved2=1 and PYear=@PYear and Period=@Period and TimePermissionCode=@TimePermissionCode");
                return db.Query<Int32>(stb.ToString(), new { EmployeeCode = employeeCode, PYear = year, Period = month, TimePermissionCode = timePermissionCode }).FirstOrDefault();
            }
        }
        #endregion
    }
}
