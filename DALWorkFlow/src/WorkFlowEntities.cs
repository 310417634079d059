/*
 * Database-first EF6 context over the workflow tables. The constructor wraps a plain connection
 * string as an entity connection string and turns off lazy loading and automatic change detection.
 * UndoChanges rolls the change tracker back after a failed save, and OnModelCreating guards
 * against code-first model building. DbContext fills in the DbSet properties when an instance is
 * built, and they all share one change tracker, so a single SaveChanges writes every pending
 * change across them. With detection off, callers that set properties on snapshot-tracked entities
 * such as VacationType must call DetectChanges or mark the entry Modified before saving.
 */
namespace DAL.WorkFlow
{
    using System.Data.Entity;
    using System.Linq;
    using System.Data.Entity.Infrastructure;

    /// <summary>
    /// The workflow tables of a branch database: the requests of every kind with their
    /// signatures, the tracks and their steps, the request types, the e-mail and auto-approval
    /// settings, the finger areas and the look-ups they use.
    /// </summary>
    public partial class WorkFlowEntities : DbContext
    {
        /// <summary>
        /// Opens the branch database given by the connection string with the database-first model
        /// of this assembly. Lazy loading and automatic change detection are turned off, so
        /// related rows are included explicitly and changes are detected before saving.
        /// </summary>
        public WorkFlowEntities(string connectionString)
            : base(string.Format("metadata=res://DAL.WorkFlow;provider=System.Data.SqlClient;provider connection string='{0}'", connectionString))
        {
            this.Configuration.LazyLoadingEnabled = false;
            // With this off, DbSet.Add, DbSet.Remove and setting an entry's State still change
            // states at once. However, SaveChanges and ChangeTracker.Entries no longer run
            // DetectChanges themselves, so an edited property of a loaded row stays unseen until
            // DetectChanges runs.
            this.Configuration.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// Undoes what a save that failed left pending, so that the next save does not write it:
        /// added entities are detached, the others get their original values back. Changes are
        /// detected first, as automatic detection is off.
        /// </summary>
        public void UndoChanges()
        {
            // Without this call, a row whose property was set but not yet detected would still
            // read as Unchanged. The filter below would skip it, the row would keep its edited
            // value, and a later DetectChanges would find that value and save it.
            ChangeTracker.DetectChanges();
            // ToList takes a snapshot first, because detaching an entry inside the loop would
            // change the set being enumerated. For example, take an Added A, a Modified B whose
            // Name went from x to y, and a Deleted C. They end with A detached, B back to x and
            // Unchanged, and C Unchanged and still tracked.
            foreach (var entry in ChangeTracker.Entries().Where(e => e.State != EntityState.Unchanged).ToList())
            {
                if (entry.State == EntityState.Added)
                {
                    // Detaching only stops tracking: the object keeps the values it was given and
                    // can be added again.
                    entry.State = EntityState.Detached;
                }
                else
                {
                    // Deleted entries reach this branch too; they skip the value copy and only
                    // return to Unchanged.
                    if (entry.State == EntityState.Modified)
                    {
                        // The copy must come before the state change. Setting Unchanged accepts
                        // the current values as the new originals, so without the copy the edited
                        // values would become the row's baseline.
                        entry.CurrentValues.SetValues(entry.OriginalValues);
                    }
                    entry.State = EntityState.Unchanged;
                }
            }
        }

        /// <summary>
        /// This method runs only when the context builds a code-first model. With the metadata
        /// connection string from the constructor, EF takes the model from the EDMX and does not
        /// call it.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from the EDMX metadata; reaching code-first model building throws so
            // a missing mapping fails loudly.
            throw new UnintentionalCodeFirstException();
        }

        /// <summary>
        /// Each set is assigned when the context is constructed, because the properties have public
        /// setters. Its entity class needs a type of the same name in the EDMX conceptual model, or
        /// using the set fails.
        /// </summary>
        public DbSet<SecurityUser> SecurityUsers { get; set; }
        public DbSet<WF_RequestType> WF_RequestType { get; set; }
        public DbSet<ConfigParameter> ConfigParameters { get; set; }
        public DbSet<WF_Track> WF_Track { get; set; }
        public DbSet<WF_DisclaimerRequestSignature> WF_DisclaimerRequestSignature { get; set; }
        public DbSet<WF_OverTimeRequestFinalSignature> WF_OverTimeRequestFinalSignature { get; set; }
        /// <summary>
        /// The sets appear in no meaningful order, so a request set and its signature set can sit
        /// far apart, as WF_VacationRequest here and WF_VacationRequestSignature further down do.
        /// </summary>
        public DbSet<WF_VacationRequest> WF_VacationRequest { get; set; }
        public DbSet<WF_PenaltyRequest> WF_PenaltyRequest { get; set; }
        public DbSet<WF_ChangeDayoffRequestSignature> WF_ChangeDayoffRequestSignature { get; set; }
        public DbSet<WF_LoanRequestSignature> WF_LoanRequestSignature { get; set; }
        public DbSet<WF_PenaltyRequestSignature> WF_PenaltyRequestSignature { get; set; }
        public DbSet<WF_NewEmployeesRequestSignature> WF_NewEmployeesRequestSignature { get; set; }
        public DbSet<WF_OvertimeType> WF_OvertimeType { get; set; }
        public DbSet<WF_AirTicketRequestSignature> WF_AirTicketRequestSignature { get; set; }
        public DbSet<WF_ResignationRequestSignature> WF_ResignationRequestSignature { get; set; }
        public DbSet<WF_NewHireRequestSignature> WF_NewHireRequestSignature { get; set; }
        /// <summary>
        /// Query results on these sets are tracked. A row loaded twice in one context is the same
        /// instance, and its in-memory values are kept over the database ones.
        /// </summary>
        public DbSet<WF_NewHireRequest> WF_NewHireRequest { get; set; }
        public DbSet<WF_PromotionRequestSignature> WF_PromotionRequestSignature { get; set; }
        public DbSet<WF_PromotionRequestDetail> WF_PromotionRequestDetail { get; set; }
        public DbSet<WF_MasterRequests> WF_MasterRequests { get; set; }
        public DbSet<WF_ChangeDayoffRequest> WF_ChangeDayoffRequest { get; set; }
        public DbSet<WF_NewEmployeesRequest> WF_NewEmployeesRequest { get; set; }
        public DbSet<VacationType> VacationTypes { get; set; }
        public DbSet<WF_VacationRequestSignature> WF_VacationRequestSignature { get; set; }
        /// <summary>
        /// DbSet.Find checks tracked entities before querying, so it can return a row with unsaved
        /// edits without going to the database.
        /// </summary>
        public DbSet<WF_EmployeeTrack> WF_EmployeeTrack { get; set; }
        public DbSet<WF_ResignationRequest> WF_ResignationRequest { get; set; }
        public DbSet<FingerAreaEmployee> FingerAreaEmployees { get; set; }
        public DbSet<FingerArea> FingerAreas { get; set; }
        public DbSet<WF_CasualRequest> WF_CasualRequest { get; set; }
        /// <summary>
        /// Employee here and UserType below resolve within DAL.WorkFlow, not to the
        /// DAL.NotificationService or DAL.Common classes of the same names, because no using
        /// directive brings those namespaces in.
        /// </summary>
        public DbSet<Employee> Employees { get; set; }
        public DbSet<WF_TrackMaxDays> WF_TrackMaxDays { get; set; }
        public DbSet<WF_AirTicketOffer> WF_AirTicketOffer { get; set; }
        public DbSet<SecurityUserEmployee> SecurityUserEmployees { get; set; }
        public DbSet<WF_OverTimeRequest> WF_OverTimeRequest { get; set; }
        public DbSet<FingerAreaProject> FingerAreaProjects { get; set; }
        public DbSet<Emp_Delegation> Emp_Delegation { get; set; }
        public DbSet<WF_MonthlyEffectType> WF_MonthlyEffectType { get; set; }
        public DbSet<WF_AirTicketRequest> WF_AirTicketRequest { get; set; }
        public DbSet<WF_MasterRequestsSignature> WF_MasterRequestsSignature { get; set; }
        public DbSet<TimePermissionsType> TimePermissionsTypes { get; set; }
        public DbSet<WF_CompensationAllowanceTypes> WF_CompensationAllowanceTypes { get; set; }
        public DbSet<FingerAreaUnit> FingerAreaUnits { get; set; }
        public DbSet<WF_SendEmailSetup> WF_SendEmailSetup { get; set; }
        public DbSet<UserType> UserTypes { get; set; }
        public DbSet<WF_LoanType> WF_LoanType { get; set; }
        public DbSet<WF_OvertimeEventType> WF_OvertimeEventType { get; set; }
        public DbSet<PenaltiesList> PenaltiesList { get; set; }
        public DbSet<WF_BonusType> WF_BonusType { get; set; }
        public DbSet<WF_CasualRequestSignature> WF_CasualRequestSignature { get; set; }
        public DbSet<WF_CompensationRequestForADayOfRestSignature> WF_CompensationRequestForADayOfRestSignature { get; set; }
        public DbSet<WF_CostCenter> WF_CostCenter { get; set; }
        /// <summary>
        /// With change detection off, setting SendEmailDate on a loaded row is saved only after
        /// DetectChanges runs or the entry is set to Modified.
        /// </summary>
        public DbSet<WF_EmailNotification> WF_EmailNotification { get; set; }
        public DbSet<WF_FinancialPaymentType> WF_FinancialPaymentType { get; set; }
        public DbSet<FingerAreaProjectDetail> FingerAreaProjectDetails { get; set; }
        public DbSet<FingerAreaRegion> FingerAreaRegions { get; set; }
        public DbSet<WF_GeneralRequestType> WF_GeneralRequestType { get; set; }
        public DbSet<WF_KeepingTypes> WF_KeepingTypes { get; set; }
        public DbSet<WF_MissionPlace> WF_MissionPlace { get; set; }
        public DbSet<WF_RequestsFile> WF_RequestsFile { get; set; }
        public DbSet<WF_ResidenceTypes> WF_ResidenceTypes { get; set; }
        public DbSet<CloseAttendance> CloseAttendance { get; set; }
        public DbSet<WF_FingerPrintRequestSignature> WF_FingerPrintRequestSignature { get; set; }
        public DbSet<WF_OverTimeRequestSignature> WF_OverTimeRequestSignature { get; set; }
        public DbSet<WF_PermissionRequestSignature> WF_PermissionRequestSignature { get; set; }
        public DbSet<WF_PromotionRequest> WF_PromotionRequest { get; set; }
        public DbSet<WF_CompensationRequestFinalDayRestSignature> WF_CompensationRequestFinalDayRestSignature { get; set; }
        public DbSet<WF_Direction> WF_Direction { get; set; }
        public DbSet<WF_FingerPrintType> WF_FingerPrintType { get; set; }
        public DbSet<WF_LetterAuthority> WF_LetterAuthority { get; set; }
        public DbSet<WF_MaintenanceType> WF_MaintenanceType { get; set; }
        public DbSet<Position> Positions { get; set; }
        public DbSet<ProjectContract> ProjectContracts { get; set; }
        public DbSet<ReplacementEmployee> ReplacementEmployee { get; set; }
        public DbSet<WF_TaskForceDirection> WF_TaskForceDirection { get; set; }
        public DbSet<WF_UserTrackNotification> WF_UserTrackNotification { get; set; }
        public DbSet<WF_VehicleType> WF_VehicleType { get; set; }
        public DbSet<WF_letterTypes> WF_letterTypes { get; set; }
        public DbSet<GeneralTypes> GeneralTypes { get; set; }
        /// <summary>
        /// Set names follow no single plural rule. Closings and Cities are plural while Company,
        /// Condition and CloseAttendance are singular, so check the property name rather than infer
        /// it.
        /// </summary>
        public DbSet<Closing> Closings { get; set; }
        public DbSet<WF_MasterRequestsCondition> WF_MasterRequestsCondition { get; set; }
        public DbSet<WF_TypeResidencyFees> WF_TypeResidencyFees { get; set; }
        public DbSet<CloseAttendanceDetail> CloseAttendanceDetail { get; set; }
        /// <summary>
        /// Sets that share a word root are still separate sets, as with WF_LoanRequest,
        /// WF_LoanRequestSignature, WF_LoanRequestSplitDetail and WF_LoanType. Each is queried or
        /// included on its own.
        /// </summary>
        public DbSet<WF_LoanRequest> WF_LoanRequest { get; set; }
        public DbSet<FingerAreaPoint> FingerAreaPoints { get; set; }
        public DbSet<CostCenter> CostCenters { get; set; }
        public DbSet<WF_MissionPlaceLevel> WF_MissionPlaceLevel { get; set; }
        public DbSet<WF_TrackMaxDaysDetail> WF_TrackMaxDaysDetail { get; set; }
        public DbSet<UserModifyAttendance> UserModifyAttendance { get; set; }
        public DbSet<WF_BonusTypePenalty> WF_BonusTypePenalty { get; set; }
        public DbSet<FingerAreaRegionPoint> FingerAreaRegionPoints { get; set; }
        public DbSet<WF_Keeping> WF_Keeping { get; set; }
        public DbSet<WF_LoanTypeDetials> WF_LoanTypeDetials { get; set; }
        public DbSet<WF_MasterRequestsFiles> WF_MasterRequestsFiles { get; set; }
        public DbSet<Level> Levels { get; set; }
        public DbSet<WF_NewHireRequestCondition> WF_NewHireRequestCondition { get; set; }
        public DbSet<WF_TrackLevels> WF_TrackLevels { get; set; }
        public DbSet<WF_FingerPrintRequest> WF_FingerPrintRequest { get; set; }
        public DbSet<WF_CompensationRequestForADayOfRest> WF_CompensationRequestForADayOfRest { get; set; }
        /// <summary>
        /// The INV_ sets share this context with the workflow request sets, so changes to both are
        /// written by one SaveChanges call, which EF6 runs in one transaction.
        /// </summary>
        public DbSet<INV_Items> INV_Items { get; set; }
        public DbSet<WF_CompensationAllowanceLevels> WF_CompensationAllowanceLevels { get; set; }
        public DbSet<WF_RequestSignaturesFile> WF_RequestSignaturesFile { get; set; }
        public DbSet<WF_LoanTypeSplit> WF_LoanTypeSplit { get; set; }
        public DbSet<WF_LoanRequestSplitDetail> WF_LoanRequestSplitDetail { get; set; }
        public DbSet<ShiftsType> ShiftsTypes { get; set; }
        public DbSet<DocumentsType> DocumentsTypes { get; set; }
        public DbSet<WF_NewHireRequestFiles> WF_NewHireRequestFiles { get; set; }
        public DbSet<WF_RequestTypeSubContractGroups> WF_RequestTypeSubContractGroups { get; set; }
        public DbSet<WF_TrackDetail> WF_TrackDetail { get; set; }
        public DbSet<WF_TrackNationalities> WF_TrackNationalities { get; set; }
        public DbSet<WF_AirTicketOfferFile> WF_AirTicketOfferFile { get; set; }
        public DbSet<SaveAirTicket> SaveAirTicket { get; set; }
        public DbSet<TimeSheet> TimeSheet { get; set; }
        public DbSet<WF_CasualRequestSection> WF_CasualRequestSection { get; set; }
        public DbSet<WF_OverTimeSymphonyRequestSignature> WF_OverTimeSymphonyRequestSignature { get; set; }
        public DbSet<WF_PermissionRequest> WF_PermissionRequest { get; set; }
        public DbSet<INV_Stores> INV_Stores { get; set; }
        public DbSet<WF_Vendor> WF_Vendor { get; set; }
        public DbSet<INV_StoreItemsData> INV_StoreItemsData { get; set; }
        public DbSet<INV_ItemUnits> INV_ItemUnits { get; set; }
        public DbSet<WF_FactorType> WF_FactorType { get; set; }
        public DbSet<City> Cities { get; set; }
        public DbSet<Faculty> Faculties { get; set; }
        public DbSet<Org4> Org4 { get; set; }
        public DbSet<RelativeType> RelativeTypes { get; set; }
        public DbSet<PositionCondition> PositionCondition { get; set; }
        public DbSet<WF_StaffReplacement> WF_StaffReplacement { get; set; }
        public DbSet<Department> Departments { get; set; }
        public DbSet<Company> Company { get; set; }
        public DbSet<WF_SalaryDetail> WF_SalaryDetail { get; set; }
        public DbSet<WF_EmployeesExperiences> WF_EmployeesExperiences { get; set; }
        public DbSet<NotificationUser> NotificationUsers { get; set; }
        public DbSet<Notification> Notifications { get; set; }
        public DbSet<WF_RequestTypeGroup> WF_RequestTypeGroup { get; set; }
        public DbSet<WF_VacationPlan> WF_VacationPlan { get; set; }
        public DbSet<WF_BonusesRequest> WF_BonusesRequest { get; set; }
        public DbSet<PenaltyCategory> PenaltyCategories { get; set; }
        public DbSet<WF_OverTimeSymphonyRequest> WF_OverTimeSymphonyRequest { get; set; }
        public DbSet<WF_RequestStatus> WF_RequestStatus { get; set; }
        public DbSet<WF_Customer> WF_Customer { get; set; }
        public DbSet<HealthInsuranceType> HealthInsuranceTypes { get; set; }
        public DbSet<Establishment> Establishments { get; set; }
        public DbSet<TimePermissionsKind> TimePermissionsKinds { get; set; }
        public DbSet<AirlinesCompany> AirlinesCompanies { get; set; }
        public DbSet<Airline> Airlines { get; set; }
        public DbSet<AirTicketCondition> AirTicketConditions { get; set; }
        public DbSet<ShiftSection> ShiftSection { get; set; }
        public DbSet<Rec_JobType> Rec_JobType { get; set; }
        public DbSet<WF_TicketType> WF_TicketType { get; set; }
        public DbSet<RequiredDocumentsType> RequiredDocumentsTypes { get; set; }
        public DbSet<WF_ClassType> WF_ClassType { get; set; }
        public DbSet<EmploymentStatus> EmploymentStatus { get; set; }
        public DbSet<WF_AirTicketForEveryYear> WF_AirTicketForEveryYear { get; set; }
        public DbSet<WF_TicketReservationType> WF_TicketReservationType { get; set; }
        public DbSet<WF_InsteadOFTimeSign> WF_InsteadOFTimeSign { get; set; }
        public DbSet<WF_PartShift> WF_PartShift { get; set; }
        public DbSet<EmployeeGrade> EmployeeGrades { get; set; }
        public DbSet<Org5> Org5 { get; set; }
        public DbSet<Org6> Org6 { get; set; }
        public DbSet<WF_MonthlyEffectsRequest> WF_MonthlyEffectsRequest { get; set; }
        public DbSet<Division> Divisions { get; set; }
        public DbSet<Section> Sections { get; set; }
        public DbSet<Location> Locations { get; set; }
        public DbSet<EmailTemplateType> EmailTemplateTypes { get; set; }
        public DbSet<SubContractGroup> SubContractGroups { get; set; }
        public DbSet<WF_TrackGeneralTypes> WF_TrackGeneralTypes { get; set; }
        public DbSet<VacationCalculationWay> VacationCalculationWays { get; set; }
        public DbSet<LeaveTransaction> LeaveTransactions { get; set; }
        public DbSet<Condition> Condition { get; set; }
        /// <summary>
        /// WF_GeneralsRequest differs by one letter from WF_GeneralRequestType further up, so the
        /// two names are distinct sets and must be typed exactly.
        /// </summary>
        public DbSet<WF_GeneralsRequest> WF_GeneralsRequest { get; set; }
        public DbSet<WF_HireCandidateRequest> WF_HireCandidateRequest { get; set; }
        public DbSet<WF_NewJobRequest> WF_NewJobRequest { get; set; }
        public DbSet<WF_NewJobRequestCondition> WF_NewJobRequestCondition { get; set; }
        public DbSet<WF_ReimbursementDocument> WF_ReimbursementDocument { get; set; }
        public DbSet<WF_ReimbursementRequest> WF_ReimbursementRequest { get; set; }
        public DbSet<WF_StoreTransactionRequests> WF_StoreTransactionRequests { get; set; }
        /// <summary>
        /// Every set above feeds the single change tracker that UndoChanges walks, so a rollback
        /// covers entries from any of them.
        /// </summary>
        public DbSet<WF_StoreTransactionRequestsDetails> WF_StoreTransactionRequestsDetails { get; set; }
    }
}
