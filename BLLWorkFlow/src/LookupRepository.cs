/*
 * Serves lookup lists for the workflow screens: vacation and time permission types, cost centers,
 * shifts, organisation levels, airline data and assorted code tables. Most methods run one LINQ
 * query against the WorkFlowEntities context made in the constructor, project the rows into model
 * objects and materialise them with ToList, FirstOrDefault or Single before returning. Rows carry
 * both Name and Arabic_Name; a few methods pick or combine one by the LanguageId inherited from
 * the base repository. The context lives as long as the repository and is released by Dispose. The
 * salary basis and promotion reason calls are handed to a new BLL.Common.LookupRepository built
 * from the same connection string and language.
 */
using DAL.WorkFlow;
using System;
using System.Linq;
using DALTATOArchitectureBase.ExtensionMethods;
using Models.WorkFlow;
using Models.Base;
using AutoMapper;
using System.Collections.Generic;

namespace BLL.WorkFlow
{
    /// <summary>
    /// Keeps one database context per instance and relies on the base class for ConnectionString
    /// and LanguageId, which the language-dependent methods and the delegating methods at the end
    /// read.
    /// </summary>
    public class LookupRepository : Base.BaseRepository
    {
        /// <summary>
        /// Set by the first Dispose call, so a later call skips disposing the context again.
        /// </summary>
        private bool disposed;
        /// <summary>
        /// Shared by every query in this class; it is released only through Dispose.
        /// </summary>
        private readonly WorkFlowEntities dbContext;

        public LookupRepository(string connectionString, Languages language) : base(connectionString, language)
        {
            // The context is opened at construction, so it stays open until the repository is
            // disposed.
            dbContext = new WorkFlowEntities(connectionString);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Guards against disposing the context twice when Dispose is called more than once.
            if (!disposed)
            {
                // Only a call with disposing true releases the managed context; with false the
                // object is just marked as disposed.
                if (disposing)
                {
                    dbContext.Dispose();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            // Everything has been released already, so the runtime does not need to finalize this
            // object.
            GC.SuppressFinalize(this);
        }

        public bool IsVacationTypeAttachedFileMandatory(byte vacationTypeCode)
        {

            // Single throws when no vacation type has this code, so the caller must pass an
            // existing code; a null AttachedFileMandatory comes back as false.
            return dbContext.VacationTypes.Single(a => a.VacationCode == vacationTypeCode).AttachedFileMandatory.GetValueOrDefault();
        }

        /// <summary>
        /// All the user types a track step can be given, in code order.
        /// </summary>
        public List<UserTypeModel> GetAllUserTypesAndOrg()
        {
            // The ordering runs in the database before the projection, so the list arrives by
            // ascending UserTypeCode.
            return dbContext.UserTypes.OrderBy(p => p.UserTypeCode)
                .Select(p => new UserTypeModel { UserTypeCode = p.UserTypeCode, Name = p.Name, Arabic_Name = p.Arabic_Name }).ToList();
        }

        public List<LookUpModel> GetFaculties()
        {
            // Returns every faculty with no filter or ordering; the code goes into the numeric
            // LookUpCode.
            return dbContext.Faculties.Select(s => new LookUpModel
            {
                LookUpCode = s.FacultyCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetRelativeTypes()
        {
            return dbContext.RelativeTypes.Select(s => new LookUpModel
            {
                LookUpCode = s.RelativeTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public LookUpModel GetFacultyByCode(int facultyCode)
        {
            var faculties = dbContext.Faculties.Where(x => x.FacultyCode == facultyCode).Select(s => new LookUpModel
            {
                LookUpCode = s.FacultyCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            });
            // Gives null when no faculty has this code.
            return faculties.FirstOrDefault();
        }

        public LookUpModel GetRelativeByCode(int relativeTypeCode)
        {
            var relativeTypes = dbContext.RelativeTypes.Where(x => x.RelativeTypeCode == relativeTypeCode).Select(s => new LookUpModel
            {
                LookUpCode = s.RelativeTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            });
            // Gives null when no relative type has this code.
            return relativeTypes.FirstOrDefault();
        }

        public List<VacationTypeModel> GetVacationTypeSearch(bool excludeSplit, bool showInVacationClaim, bool showInLeavesClaim = false)
        {
            // When showInVacationClaim is true only types with RequestSystem set are kept, and
            // when showInLeavesClaim is true only types with ShowVacationTime set are kept, so
            // both true keeps types that satisfy both conditions. With both flags false every
            // vacation type is returned.
            return dbContext.VacationTypes.WhereIf(showInVacationClaim, a => a.RequestSystem == true).WhereIf(showInLeavesClaim, a => a.ShowVacationTime == true).Select(s => new VacationTypeModel
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                MandatoryComment = s.MandatoryComment,
                AttachedFileMandatory = s.AttachedFileMandatory,
                IncludeWorkingHour = s.IncludeWorkingHour,
                VacationCollectCode = s.VacationCollectCode,
                FixedNumberOfDays = s.FixedNumberOfDays,
                IsMissionPlace = s.IsMissionPlace
            }).ToList();
        }

        public List<VacationTypeModel> GetAllVacationTypes()
        {
            // Returns every vacation type with its rule flags; unlike the search above it does not
            // fill IsMissionPlace.
            return dbContext.VacationTypes.Select(s => new VacationTypeModel
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                MandatoryComment = s.MandatoryComment,
                AttachedFileMandatory = s.AttachedFileMandatory,
                IncludeWorkingHour = s.IncludeWorkingHour,
                VacationCollectCode = s.VacationCollectCode,
                FixedNumberOfDays = s.FixedNumberOfDays
            }).ToList();
        }

        public List<VacationTypeModel> GetVacationTypesEffectInAppraisal()
        {
            // Rows whose EffectInAppraisal is not true are left out, and only code and names are
            // filled.
            return dbContext.VacationTypes.Where(a => a.EffectInAppraisal == true).Select(s => new VacationTypeModel
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<TimePermissionsTypeModel> GetTimePermissionsTypeEffectInAppraisal()
        {
            // Keeps permission types that count in the appraisal and are not closed.
            return dbContext.TimePermissionsTypes.Where(p => p.EffectInAppraisal == true && p.Closed == false).Select(s =>
                 new TimePermissionsTypeModel
                 {
                     TimePermissionCode = s.TimePermissionCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name
                 }).ToList();
        }

        public List<TimePermissionsTypeModel> GetTimePermissionsType()
        {
            // Returns every permission type, closed ones included, with IncludeWorkingHour filled.
            return dbContext.TimePermissionsTypes.Select(s =>
                 new TimePermissionsTypeModel
                 {
                     TimePermissionCode = s.TimePermissionCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     IncludeWorkingHour = s.IncludeWorkingHour
                 }).ToList();
        }

        public List<VacationTypeModel> GetVacationTypesNotMultiSelect()
        {
            // Keeps only types that can be requested through the system and are not multi-select.
            return dbContext.VacationTypes.Where(a => a.RequestSystem == true && a.WF_IsMultiSelect == false).Select(s => new VacationTypeModel
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public byte GetVacationCollectCode(byte vacationCode)
        {
            // Both a missing vacation type and a null collect code give 0, because FirstOrDefault
            // yields null and GetValueOrDefault turns null into 0.
            return dbContext.VacationTypes.Where(a => a.VacationCode == vacationCode).Select(s => s.VacationCollectCode).FirstOrDefault().GetValueOrDefault();
        }

        public VacationTypeModel GetVacationType(byte vacationCode)
        {
            // Gives null when the code is unknown; only the five listed fields are filled.
            return dbContext.VacationTypes.Where(a => a.VacationCode == vacationCode).Select(s => new VacationTypeModel
            {
                VacationCode = s.VacationCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name,
                IsMissionPlace = s.IsMissionPlace,
                VacationCollectCode = s.VacationCollectCode

            }).FirstOrDefault();
        }

        /// <summary>
        /// Abbreviation is built from the stored abbreviation, then " _ ", then the name in the
        /// repository's language, Arabic_Name for Arabic and Name otherwise; for example
        /// abbreviation "AL" with English name "Annual" gives "AL _ Annual".
        /// </summary>
        public List<VacationTypeModel> GetVacationTypesAttendance(bool? isInsideVacationPlan = null)
        {


            // A non-null argument keeps only the types whose InsideVacationPlan equals it. Only
            // null returns every type.
            return dbContext.VacationTypes.WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan == isInsideVacationPlan.Value).Select(s =>
                 new VacationTypeModel
                 {
                     VacationCode = s.VacationCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     MYColor = s.MYColor,
                     Abbreviation = s.Abbreviation + " _ " + (LanguageId == Languages.Arabic ? s.Arabic_Name : s.Name),
                     ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem
                 }).ToList();
        }

        /// <summary>
        /// Unlike GetVacationTypesAttendance, the abbreviation only gets " _ " appended, with no
        /// name, so the caller can add its own text after it.
        /// </summary>
        public List<VacationTypeModel> GetVacationTypesAttendanceSheet(bool? isInsideVacationPlan = null)
        {


            // Same null rule as above: a non-null argument keeps only the types of that plan
            // value.
            return dbContext.VacationTypes.WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan == isInsideVacationPlan.Value).Select(s =>
                 new VacationTypeModel
                 {
                     VacationCode = s.VacationCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     MYColor = s.MYColor,
                     Abbreviation = s.Abbreviation + " _ ",
                     ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem
                 }).ToList();
        }

        public List<VacationTypeModel> GetVacationTypesAttendanceNotClosed(bool? isInsideVacationPlan = null)
        {


            // Applies the optional plan filter first and then drops closed types; the abbreviation
            // is returned as stored, without a separator.
            return dbContext.VacationTypes.WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan == isInsideVacationPlan.Value).Where(p => p.Closed == false).Select(s =>
                 new VacationTypeModel
                 {
                     VacationCode = s.VacationCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     MYColor = s.MYColor,
                     Abbreviation = s.Abbreviation,
                     ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem

                 }).ToList();
        }

        /// <summary>
        /// Fills the same fields as GetVacationTypesAttendanceNotClosed and keeps the abbreviation
        /// as stored.
        /// </summary>
        public List<VacationTypeModel> GetVacationTypeNotClosedDisplayinMovements(bool? isInsideVacationPlan = null)
        {


            // Keeps only open types that are flagged for movement vacations. A non-null argument
            // also limits the list to the types of that plan value.
            return dbContext.VacationTypes.WhereIf(isInsideVacationPlan.HasValue, p => p.InsideVacationPlan == isInsideVacationPlan.Value).Where(p => p.Closed == false && p.DisplayInMovementVacations == true).Select(s =>
                 new VacationTypeModel
                 {
                     VacationCode = s.VacationCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     MYColor = s.MYColor,
                     Abbreviation = s.Abbreviation,
                     ForShowOnlyInAttendanceSystem = s.ForShowOnlyInAttendanceSystem

                 }).ToList();
        }

        public List<TimePermissionsTypeModel> GetPermissionTypes(bool haveDifferentTrack = false)
        {
            // Only types offered on the department interface and not closed are listed; with
            // haveDifferentTrack true the list narrows further to types flagged with their own
            // track.
            return
                dbContext.TimePermissionsTypes.Where(p => p.DepartmentInterfaceAvailable == true && p.Closed == false)
                    .WhereIf(haveDifferentTrack, p => p.HaveDifferentTrack == true)
                    .Select(s => new TimePermissionsTypeModel
                    {
                        TimePermissionCode = s.TimePermissionCode,
                        Name = s.Name,
                        Arabic_Name = s.Arabic_Name,
                        ReasonRequired = s.ReasonRequired,
                        VacationAffectionCode = s.VacationAffectionCode,
                        IsAttachmentRequired = s.IsAttachmentRequired
                    }).ToList();
        }

        public TimePermissionsTypeModel GetPermissionType(int timePermissionCode)
        {
            // Gives null for an unknown code and, unlike GetPermissionTypes, does not fill
            // IsAttachmentRequired and does not skip closed types.
            return
                dbContext.TimePermissionsTypes.Where(p => p.TimePermissionCode == timePermissionCode)
                    .Select(s => new TimePermissionsTypeModel
                    {
                        TimePermissionCode = s.TimePermissionCode,
                        Name = s.Name,
                        Arabic_Name = s.Arabic_Name,
                        ReasonRequired = s.ReasonRequired,
                        VacationAffectionCode = s.VacationAffectionCode
                    }).FirstOrDefault();
        }

        public List<PermissionStatusModel> GetPermissionStatuses()
        {
            // Every permission kind is returned, with ComeLateOrOutEarly as its key.
            return dbContext.TimePermissionsKinds.Select(s => new PermissionStatusModel
            {
                ComeLateOrOutEarly = s.ComeLateOrOutEarly,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        /// <summary>
        /// Returns all airline companies, unfiltered, with code and both names.
        /// </summary>
        public List<AirlinesCompanyModel> GetAirlinesCompanies()
        {
            return dbContext.AirlinesCompanies.Select(s => new AirlinesCompanyModel
            {
                AirlinesCompanyCode = s.AirlinesCompanyCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<AirlineModel> GetAirlines()
        {
            return dbContext.Airlines.Select(s => new AirlineModel
            {
                AirlineCode = s.AirlineCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<AirTicketConditionModel> GetAirTicketConditions()
        {
            // Returns all air ticket conditions, unfiltered, with code and both names.
            return dbContext.AirTicketConditions.Select(s => new AirTicketConditionModel
            {
                AirTicketConditionCode = s.AirTicketConditionCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetCostCenter()
        {
            // The cost center code is a string, so it goes into LookUpCodeStr rather than the
            // numeric LookUpCode.
            return dbContext.CostCenters.Select(s => new LookUpModel
            {
                LookUpCodeStr = s.CostCenter1,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetCostCenterWithCode()
        {
            // Prefixes both names with the code and a dash; for example code "C01" with name
            // "Sales" gives "C01-Sales".
            return dbContext.CostCenters.Select(s => new LookUpModel
            {
                LookUpCodeStr = s.CostCenter1,
                Name = s.CostCenter1 + "-" + s.Name,
                Arabic_Name = s.CostCenter1 + "-" + s.Arabic_Name
            }).ToList();
        }

        public string GetMangerCostCenter(string costCenter)
        {
            string costenterManager = string.Empty;
            // Expects the cost center to exist; CheckExistCostCenter can test that first.
            int? employeeCode = dbContext.CostCenters.FirstOrDefault(x => x.CostCenter1 == costCenter).ManagerCode;
            // A cost center with no ManagerCode gives an empty string.
            if (employeeCode != null)
            {
                var employee = dbContext.Employees.FirstOrDefault(x => x.EmployeeCode == employeeCode);
                // English gives the manager's Name; any other language gives Arabic_Name.
                costenterManager = LanguageId == Languages.English ? employee.Name : employee.Arabic_Name;
            }
            return costenterManager;
        }

        public string GetCostCenterName(string costCenter)
        {
            // Expects an existing cost center; any language other than English returns
            // Arabic_Name.
            var center = dbContext.CostCenters.Where(x => x.CostCenter1 == costCenter).FirstOrDefault();
            if (LanguageId != Languages.English)
                return center.Arabic_Name;
            return center.Name;
        }

        public bool CheckExistCostCenter(string costCenter)
        {
            var center = dbContext.CostCenters.Where(x => x.CostCenter1 == costCenter).FirstOrDefault();
            // True when at least one cost center has this code.
            return center != null;
        }

        public ShiftTypeModel GetShiftType(int shiftCode)
        {
            // Gives null for an unknown shift code; WorkingHours is cast to double? inside the
            // query so it fits the model.
            return dbContext.ShiftsTypes.Where(p => p.ShiftCode == shiftCode).Select(s =>
                 new ShiftTypeModel
                 {
                     ShiftCode = s.ShiftCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     ShiftColor = s.ShiftColor,
                     ShiftTimeFrom = s.ShiftTimeFrom,
                     ShiftTimeTo = s.ShiftTimeTo,
                     WorkingHours = (double?)s.WorkingHours,
                     ShiftTimeTypeCode = s.ShiftTimeTypeCode
                 }).FirstOrDefault();
        }

        public List<ShiftTypeModel> GetShiftTypesBySections(List<string> sectionCodes)
        {
            // First round trip: loads into memory the shift codes linked to any of the given
            // sections, so an empty section list gives an empty list here.
            List<int> shiftCodes = dbContext.ShiftSection.Where(x => sectionCodes.Contains(x.SectionCode)).Select(x => x.ShiftCode).ToList();

            // Second round trip filters shifts by that code list; a shift linked to several
            // sections still appears once, since the rows come from ShiftsTypes.
            return dbContext.ShiftsTypes.Where(p => shiftCodes.Contains(p.ShiftCode)).Select(s =>
                 new ShiftTypeModel
                 {
                     ShiftCode = s.ShiftCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     ShiftColor = s.ShiftColor,
                 }).ToList();
        }

        public List<ShiftTypeModel> GetShiftTypesAttendance()
        {
            // Returns every shift with only code, names and colour; times and hours are not
            // filled.
            return dbContext.ShiftsTypes.Select(s =>
                 new ShiftTypeModel
                 {
                     ShiftCode = s.ShiftCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     ShiftColor = s.ShiftColor,
                 }).ToList();
        }

        public List<JobTypeModel> GetJobTypes()
        {
            // Returns all job types, unfiltered.
            return dbContext.Rec_JobType.Select(s => new JobTypeModel
            {
                JobTypeCode = s.JobTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<CitiesModel> GetCities()
        {
            return dbContext.Cities.Select(s => new CitiesModel
            {
                CityCode = s.CityCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetTicketTypes()
        {
            // Returns all ticket types with code and both names.
            return dbContext.WF_TicketType.Select(s => new LookUpModel
            {
                LookUpCode = s.TicketTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetRequiredDocumentType()
        {
            return dbContext.RequiredDocumentsTypes.Select(s => new LookUpModel
            {
                LookUpCode = s.RequiredDocumentTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetClassTypes()
        {
            // Returns all class types with code and both names.
            return dbContext.WF_ClassType.Select(s => new LookUpModel
            {
                LookUpCode = s.ClassTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetEmploymentStatus()
        {
            return dbContext.EmploymentStatus.Select(s => new LookUpModel
            {
                LookUpCode = s.EmploymentStatusCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetAirTicketForEveryYear()
        {
            // Returns every row of this table as a code and name pair, unfiltered.
            return dbContext.WF_AirTicketForEveryYear.Select(s => new LookUpModel
            {
                LookUpCode = s.AirTicketForEveryYearCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<DocumentsTypeModel> GetDocumentsTypes()
        {
            return dbContext.DocumentsTypes.Select(s => new DocumentsTypeModel
            {
                DocumentTypeCode = s.DocumentTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetTicketReservationTypes()
        {
            return dbContext.WF_TicketReservationType.Select(s => new LookUpModel
            {
                LookUpCode = s.TicketReservationTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }


        public List<PenaltiesListModel> GetPenalitiesList()
        {
            // Wraps code and name in brackets for display; for example code 3 with name "Warning"
            // gives "(3_Warning )".
            return dbContext.PenaltiesList.Select(s => new PenaltiesListModel
            {
                PenaltyCode = s.PenaltyCode,
                Name = "(" + s.PenaltyCode + "_" + s.Name + " )",
                Arabic_Name = "(" + s.PenaltyCode + "_" + s.Arabic_Name + " )"
            }).ToList();
        }

        public List<OvertimeEventTypeModel> GetOvertimeEventTypes()
        {
            return dbContext.WF_OvertimeEventType.Select(s => new OvertimeEventTypeModel
            {
                EventTypeCode = s.EventTypeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetInsteadTimeSign()
        {
            // Returns all rows of this table, unfiltered, as code and both names.
            return dbContext.WF_InsteadOFTimeSign.Select(s => new LookUpModel
            {
                LookUpCode = s.InsteadTimeSignCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }




        public List<LookUpModel> GetPartShift()
        {
            return dbContext.WF_PartShift.Select(s => new LookUpModel
            {
                LookUpCode = s.PartShiftCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public List<LookUpModel> GetEmployeeGrade()
        {
            // Only open employee grades are listed.
            return dbContext.EmployeeGrades.Where(p => p.Closed == false).Select(s => new LookUpModel
            {
                LookUpCode = s.EmployeeGradeCode,
                Name = s.Name,
                Arabic_Name = s.Arabic_Name
            }).ToList();
        }

        public Org4Model GetOrg4ById(string org4Code)
        {
            // Looks the unit up without checking Closed, so a closed unit is still found; an
            // unknown code gives null.
            return dbContext.Org4.Where(p => p.Org4Code == org4Code).Select(s =>
                 new Org4Model
                 {
                     Org4Code = s.Org4Code,
                     FatherCode = s.FatherCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name
                 }).FirstOrDefault();
        }
        public List<Org4Model> GetOrg4()
        {
            // Only open units are listed, each with its FatherCode so callers can link it to its
            // parent.
            return dbContext.Org4.Where(p => p.Closed == false).Select(s =>
                 new Org4Model
                 {
                     Org4Code = s.Org4Code,
                     FatherCode = s.FatherCode,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name
                 }).ToList();
        }

        public List<Org5Model> GetOrg5()
        {
            return dbContext.Org5.Where(p => p.Closed == false).Select(s =>
                 new Org5Model
                 {
                     Org5Code = s.Org5Code,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name,
                     FatherCode = s.FatherCode
                 }).ToList();
        }

        public List<Org6Model> GetOrg6()
        {
            // Only open units are listed; unlike levels 4 and 5, FatherCode is not filled.
            return dbContext.Org6.Where(p => p.Closed == false).Select(s =>
                 new Org6Model
                 {
                     Org6Code = s.Org6Code,
                     Name = s.Name,
                     Arabic_Name = s.Arabic_Name
                 }).ToList();
        }

        /// <summary>
        /// The salary bands that add to (isAdd) or deduct from the salary; the same list BLL.Common gives.
        /// </summary>
        public List<Models.Payroll.BasicData.BasisModel> GetSalaryBasis(bool isAdd)
        {
            // Each call builds a separate BLL.Common repository from this instance's connection
            // string and language, so the names follow the same language setting.
            return new BLL.Common.LookupRepository(ConnectionString, LanguageId).GetSalaryBasis(isAdd);
        }

        /// <summary>
        /// The promotion reason used for promotions coming from the appraisal; the same one BLL.Common gives.
        /// </summary>
        public Models.Personal.PromotionReasonModel GetPromotionResonForApparisal()
        {
            // Uses the same pattern as GetSalaryBasis: a new BLL.Common repository with this
            // instance's connection string and language.
            return new BLL.Common.LookupRepository(ConnectionString, LanguageId).GetPromotionResonForApparisal();
        }

    }
}
