/*
 * Builds the Entity Framework 6 model for the appraisal data. The constructors register an
 * initializer that migrates the database to the latest migration under Configuration.
 * OnModelCreating removes two default conventions and registers the fluent configuration objects,
 * and the DbSet properties expose the mapped tables for querying and saving. Because those
 * conventions are gone, table names and delete behaviour come only from the configurations or from
 * EF's remaining defaults. The model is built once, on first use of the context type, and then
 * reused.
 */
using DAL.Appraisal.DbModel;
using DAL.Appraisal.Migrations;
using Domain.Appraisal.DomainModels;
using DALTATOInfrastructureBase.Contexts;
using DALTATOWeb.Helper;
using System.Collections.Generic;
using System.Data.Entity;

namespace DAL.Appraisal.DbModel
{
    public class AppraisalContext : DbContextBase
    {
        /// <summary>
        /// Database.SetInitializer is static and keyed by context type, so this call replaces any
        /// initializer the other constructor registered. Whichever constructor runs last before the
        /// database is first initialized decides which initializer EF uses. This form migrates
        /// through a context built with the parameterless constructor, so it targets the default
        /// connection, not a connection string passed at run time.
        /// </summary>
        public AppraisalContext()
        {
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<AppraisalContext, Configuration>());
        }

        /// <summary>
        /// The base receives connectionString, so the connection comes from the caller.
        /// </summary>
        public AppraisalContext(string connectionString) : base(connectionString)
        {
            // Passing true makes the initializer migrate through this same context instance, so
            // the database reached by connectionString is the one that gets upgraded. Without it,
            // migrations would run against the database the parameterless constructor connects to,
            // and this database would stay on its old schema.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<AppraisalContext, Configuration>(true));
        }

        /// <summary>
        /// EF calls this once per context type per application domain, when the model is first
        /// needed, and then caches the result. The removals and registrations below are not rerun
        /// for each new instance, so edits here take effect only when the process restarts.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Remove unwanted convention
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.PluralizingTableNameConvention>();
            // With pluralizing removed, a mapping without ToTable takes the class name as its
            // table name; for example, a Curve class would map to table Curve rather than Curves.
            // With cascade-on-delete removed, required one-to-many links get no ON DELETE CASCADE.
            // Deleting a parent row that still has children, such as an EvaluationType referenced
            // by EvaluationPeriod rows, then fails in the database unless the children are removed
            // first or that relationship turns cascade on itself.
            modelBuilder.Conventions.Remove<System.Data.Entity.ModelConfiguration.Conventions.OneToManyCascadeDeleteConvention>();
            // Loading fluent configuration for model classes

            // Appraisal
            modelBuilder.Configurations.Add(new CalculationMethodConfiguration());
            // Registration order does not matter for relationships. EF resolves references between
            // entities only after all configurations are collected, so a configuration that points
            // at another entity may be added before or after that entity's own configuration.
            modelBuilder.Configurations.Add(new AppraisalCategoryConfiguration());
            modelBuilder.Configurations.Add(new CategoryTypeConfiguration());
            modelBuilder.Configurations.Add(new AppraisalCategoryDepartmentConfiguration());
            modelBuilder.Configurations.Add(new AppraisalCategoryTypeConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementCategoryConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementSectionConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementLevelConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementPositionConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementEmployeeConfiguration());
            modelBuilder.Configurations.Add(new DepartmentAppraisalElementConfiguration());
            modelBuilder.Configurations.Add(new DepartmentAppraisalElementDetailConfiguration());
            modelBuilder.Configurations.Add(new DepartmentRelationshipConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeCategoryConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeCategoryElementConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeAllowedEvaluateConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeEmployeeConfiguration());
            modelBuilder.Configurations.Add(new EvaluationPeriodConfiguration());
            modelBuilder.Configurations.Add(new EvaluationPeriodMonthConfiguration());
            modelBuilder.Configurations.Add(new DepartmentEvaluationConfiguration());
            modelBuilder.Configurations.Add(new DepartmentEvaluationCategoryConfiguration());
            modelBuilder.Configurations.Add(new EmployeeEvaluationConfiguration());
            modelBuilder.Configurations.Add(new EmployeeEvaluationCategoryConfiguration());
            modelBuilder.Configurations.Add(new EmployeeEvaluationItemConfiguration());
            modelBuilder.Configurations.Add(new EmployeeConfiguration());
            modelBuilder.Configurations.Add(new EvaluationItemCommentConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeSetupConfiguration());
            modelBuilder.Configurations.Add(new EvaluationItemCourseConfiguration());
            modelBuilder.Configurations.Add(new AppraisalElementGroupConfiguration());
            modelBuilder.Configurations.Add(new SupervisorPrivilegeSectionConfiguration());
            modelBuilder.Configurations.Add(new SupervisorPrivilegeEmployeeConfiguration());
            modelBuilder.Configurations.Add(new SectionRelationshipConfiguration());

            modelBuilder.Configurations.Add(new EvaluationRepeatDatesConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointSetupConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointVacationConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointPenaltyConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointTimePermissionConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointMissingFingerprintConfiguration());
            modelBuilder.Configurations.Add(new AttendancePointShortAndLateConfiguration());
            modelBuilder.Configurations.Add(new TimeAttendanceEvaluationConfiguration());
            modelBuilder.Configurations.Add(new AppraisallevelConfiguration());

            modelBuilder.Configurations.Add(new CurveConfiguration());
            modelBuilder.Configurations.Add(new CurvedlevelConfiguration());
            modelBuilder.Configurations.Add(new EmployeeEvaluationCurveConfiguration());
            modelBuilder.Configurations.Add(new EmployeeEvaluationCurveDetailsConfiguration());
            modelBuilder.Configurations.Add(new CalcAnnualWorkIncentiveConfiguration());
            modelBuilder.Configurations.Add(new CalculatingAnnualIncreaseConfiguration());

            modelBuilder.Configurations.Add(new PositionConfiguration());
            modelBuilder.Configurations.Add(new LevelConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeElementCategoryConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeElementCategoryDetailConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeEmployeeElementConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeEmployeeElementDetailConfiguration());
            modelBuilder.Configurations.Add(new EvaluationTypeEmployeeElementFinalDetailConfiguration());
            // Registering a configuration is enough to put its entity in the model. The entities
            // configured by EvaluationItemCommentConfiguration, EvaluationItemCourseConfiguration
            // and this one have no DbSet property below, so code reaches them through Set<T>() or
            // navigation properties.
            modelBuilder.Configurations.Add(new NotifEvaluationStageConfiguration());
            modelBuilder.Configurations.Add(new PromotionStatusConfiguration());
            modelBuilder.Configurations.Add(new EvaluationItemPromotionStatusConfiguration());
            // base.OnModelCreating runs after every registration above, so whatever DbContextBase
            // adds to the builder is applied on top of these settings. Moving the call earlier
            // would change the order in which the two sets of settings reach the builder.
            base.OnModelCreating(modelBuilder);
        }
        /// <summary>
        /// DbContext assigns each of these DbSet properties when the context is constructed,
        /// because they have public setters. Being virtual lets a subclass or a mocking library
        /// replace them. Property names do not set table names; EF takes those from ToTable in the
        /// configurations or from the entity class name, so the mix of singular and plural names
        /// here has no effect on the schema.
        /// </summary>
        public virtual DbSet<EvaluationTypeAllowedEvaluate> EvaluationTypeAllowedEvaluate { get; set; }
        public virtual DbSet<CalculationMethod> CalculationMethods { get; set; }
        public virtual DbSet<AppraisalCategory> AppraisalCategories { get; set; }
        public virtual DbSet<CategoryType> CategoryTypes { get; set; }
        public virtual DbSet<AppraisalCategoryDepartment> AppraisalCategoryDepartments { get; set; }
        public virtual DbSet<AppraisalCategoryType> AppraisalCategoryTypes { get; set; }
        public virtual DbSet<AppraisalElement> AppraisalElements { get; set; }
        public virtual DbSet<AppraisalElementCategory> AppraisalElementCategories { get; set; }
        public virtual DbSet<AppraisalElementLevel> AppraisalElementLevels { get; set; }
        public virtual DbSet<AppraisalElementSection> AppraisalElementSections { get; set; }
        public virtual DbSet<AppraisalElementPosition> AppraisalElementPositions { get; set; }
        public virtual DbSet<AppraisalElementEmployee> AppraisalElementEmployees { get; set; }
        public virtual DbSet<DepartmentAppraisalElement> DepartmentAppraisalElements { get; set; }
        public virtual DbSet<DepartmentAppraisalElementDetail> DepartmentAppraisalElementDetails { get; set; }
        public virtual DbSet<DepartmentRelationship> DepartmentRelationships { get; set; }
        public virtual DbSet<EvaluationType> EvaluationTypes { get; set; }
        public virtual DbSet<EvaluationTypeEmployee> EvaluationTypeEmployees { get; set; }
        public virtual DbSet<EvaluationTypeCategory> EvaluationTypeCategories { get; set; }
        public virtual DbSet<EvaluationTypeCategoryElement> EvaluationTypeCategoryElements { get; set; }
        public virtual DbSet<EvaluationPeriod> EvaluationPeriods { get; set; }
        public virtual DbSet<EvaluationPeriodMonth> EvaluationPeriodMonths { get; set; }
        public virtual DbSet<DepartmentEvaluation> DepartmentEvaluations { get; set; }
        public virtual DbSet<DepartmentEvaluationCategory> DepartmentEvaluationCategories { get; set; }
        public virtual DbSet<EmployeeEvaluation> EmployeeEvaluations { get; set; }
        public virtual DbSet<EmployeeEvaluationCategory> EmployeeEvaluationCategories { get; set; }
        public virtual DbSet<EmployeeEvaluationItem> EmployeeEvaluationItems { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<EvaluationTypeSetup> EvaluationTypeSetup { get; set; }
        public virtual DbSet<AppraisalElementGroup> AppraisalElementGroup { get; set; }
        public virtual DbSet<SupervisorPrivilegeSection> SupervisorPrivilegeSections { get; set; }
        public virtual DbSet<SupervisorPrivilegeEmployee> SupervisorPrivilegeEmployees { get; set; }
        public virtual DbSet<SectionRelationship> SectionRelationships { get; set; }
        public virtual DbSet<EvaluationRepeatDates> EvaluationRepeatDates { get; set; }
        public virtual DbSet<AttendancePointSetup> AttendancePointSetups { get; set; }
        public virtual DbSet<AttendancePointVacation> AttendancePointVacations { get; set; }
        public virtual DbSet<AttendancePointPenalty> AttendancePointPenalties { get; set; }
        public virtual DbSet<AttendancePointTimePermission> AttendancePointTimePermissions { get; set; }
        public virtual DbSet<AttendancePointMissingFingerprint> AttendancePointMissingFingerprints { get; set; }
        public virtual DbSet<AttendancePointShortAndLate> AttendancePointShortAndLate { get; set; }
        public virtual DbSet<TimeAttendanceEvaluation> TimeAttendanceEvaluation { get; set; }
        public virtual DbSet<Appraisallevel> Appraisallevels { get; set; }
        public virtual DbSet<Curve> Curves { get; set; }
        public virtual DbSet<Curvedlevel> Curvedlevels { get; set; }
        public virtual DbSet<EmployeeEvaluationCurve> EmployeeEvaluationCurve { get; set; }
        public virtual DbSet<EmployeeEvaluationCurveDetails> EmployeeEvaluationCurveDetails { get; set; }
        public virtual DbSet<CalcAnnualWorkIncentive> CalcAnnualWorkIncentives { get; set; }
        public virtual DbSet<CalculatingAnnualIncrease> CalculatingAnnualIncreases { get; set; }
        public virtual DbSet<Position> Positions { get; set; }
        public virtual DbSet<Level> Levels { get; set; }
        //new section
        public virtual DbSet<EvaluationTypeElementCategory> EvaluationTypeElementCategorys { get; set; }
        public virtual DbSet<EvaluationTypeElementCategoryDetail> EvaluationTypeElementCategoryDetails { get; set; }
        public virtual DbSet<EvaluationTypeEmployeeElement> EvaluationTypeEmployeeElements { get; set; }
        public virtual DbSet<EvaluationTypeEmployeeElementDetail> EvaluationTypeEmployeeElementDetails { get; set; }
        public virtual DbSet<EvaluationTypeEmployeeElementFinalDetail> EvaluationTypeEmployeeElementFinalDetails { get; set; }

        /// <summary>
        /// All these sets share the context's change tracker. An entity loaded through one set and
        /// reached by navigation from another is the same tracked instance, and one SaveChanges
        /// call writes the pending changes from every set.
        /// </summary>
        public virtual DbSet<PromotionStatus> PromotionStatus { get; set; }
        public virtual DbSet<EvaluationItemPromotionStatus> EvaluationItemPromotionStatus { get; set; }

    }
}
