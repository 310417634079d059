/*
 * Maps entity classes onto a branch database's existing tables for the common layer. Callers
 * construct it with a connection string and query the DbSets. OnModelCreating then shapes the
 * model: it turns off pluralised table names and makes each property named after its class plus
 * "Code" a key. It then overrides the tables, keys, generated values and foreign keys that fall
 * outside those patterns.
 */
namespace DAL.Common
{
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    /// <summary>
    /// The common tables of a branch database: users, groups and privileges, menus, settings,
    /// look-ups and report settings. The schema is the database's own: the context neither creates
    /// nor migrates it. Tables are named after their entities, and each entity's key is its
    /// "&lt;Name&gt;Code" column unless it says otherwise.
    /// </summary>
    public partial class CommonEntities : DbContext
    {
        static CommonEntities()
        {
            // Null turns off EF's default initializer, which would otherwise create the database
            // when it is missing. The static constructor runs once, before the first instance.
            Database.SetInitializer<CommonEntities>(null);
        }

        /// <summary>
        /// DbContext accepts either a full connection string or a "name=" entry from configuration.
        /// </summary>
        public CommonEntities(string connectionString)
            : base(connectionString)
        {
        }

        /// <summary>
        /// Entities without a set here, such as Section or Reports, are still in the model through
        /// OnModelCreating and can be queried with Set&lt;T&gt;().
        /// </summary>
        public virtual DbSet<AppModule> AppModules { get; set; }
        public virtual DbSet<CentralCostType> CentralCostType { get; set; }
        public virtual DbSet<City> Cities { get; set; }
        public virtual DbSet<ConfigCategory> ConfigCategories { get; set; }
        public virtual DbSet<ConfigLookup> ConfigLookups { get; set; }
        public virtual DbSet<ConfigParameter> ConfigParameters { get; set; }
        public virtual DbSet<Country> Countries { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<Location> Locations { get; set; }
        public virtual DbSet<News> News { get; set; }
        public virtual DbSet<PasswordPolicy> PasswordPolicies { get; set; }
        public virtual DbSet<SecurityGroup> SecurityGroups { get; set; }
        public virtual DbSet<SecurityGroupDetail> SecurityGroupDetails { get; set; }
        public virtual DbSet<SecurityLoginLog> SecurityLoginLogs { get; set; }
        public virtual DbSet<SecurityPrivilege> SecurityPrivileges { get; set; }
        public virtual DbSet<SecurityUser> SecurityUsers { get; set; }
        public virtual DbSet<SecurityUserBranch> SecurityUserBranches { get; set; }
        public virtual DbSet<SecurityUserDetail> SecurityUserDetails { get; set; }
        public virtual DbSet<SecurityUserForgotPassword> SecurityUserForgotPasswords { get; set; }
        public virtual DbSet<SecurityUserLocation> SecurityUserLocations { get; set; }
        public virtual DbSet<SystemMenu> SystemMenus { get; set; }
        public virtual DbSet<UsersTermsAndCondition> UsersTermsAndConditions { get; set; }

        /// <summary>
        /// EF builds the model once per context type and caches it, so this runs only on first use.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Table names then follow the class, so City maps to a City table. Classes that need a
            // plural name carry [Table], as AppModule and Employee do, or get ToTable below.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // EF's own convention looks for Id or ClassNameId, so without this rule City would
            // have no key at all. CityCode is picked because "City" + "Code" matches it;
            // ConfigParameter has no such property and keeps its [Key] on ConfigKey.
            modelBuilder.Properties().Where(p => p.Name == p.DeclaringType.Name + "Code").Configure(p => p.IsKey());

            // These two also join the model here, and their tables get plural names.
            modelBuilder.Entity<Section>().ToTable("Sections");
            modelBuilder.Entity<SecurityPrivilegeAction>().ToTable("SecurityPrivilegeActions");

            // Keys whose names do not follow the entity's name.
            modelBuilder.Entity<Reports>().HasKey(p => p.ReportCode);
            // For example, ReportsFormula plus "Code" would need ReportsFormulaCode, but the
            // column is ReportFormulaCode.
            modelBuilder.Entity<ReportsFormula>().HasKey(p => p.ReportFormulaCode);
            modelBuilder.Entity<ReportsGroup>().HasKey(p => p.ReportGroupCode);
            modelBuilder.Entity<SectionsGroup>().HasKey(p => p.SectionGroupCode);
            modelBuilder.Entity<ResignationReasons>().HasKey(p => p.ResignationCode);
            modelBuilder.Entity<Rec_RatingAnswer>().HasKey(p => p.RatingAnswerCode);
            modelBuilder.Entity<SecurityUserForgotPassword>().HasKey(p => p.ForgotPasswordId);

            // Keys the application gives itself (the menu and privilege scripts insert them).
            modelBuilder.Entity<SecurityPrivilege>().Property(p => p.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // With None, EF sends ID in the INSERT instead of reading back a generated value, so a
            // new row must be given an unused ID.
            modelBuilder.Entity<SecurityPrivilegeAction>().Property(p => p.ID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Links whose foreign key columns are not named after the key they point at.
            modelBuilder.Entity<SecurityGroupDetail>().HasRequired(p => p.SecurityGroup).WithMany(p => p.SecurityGroupDetails).HasForeignKey(p => p.SecurityGroupID);
            // A detail row needs both its group and its privilege; each side sees its rows through
            // the named collection.
            modelBuilder.Entity<SecurityGroupDetail>().HasRequired(p => p.SecurityPrivilege).WithMany(p => p.SecurityGroupDetails).HasForeignKey(p => p.PrivilegeID);
            // This is the same join as above, for single users instead of groups.
            modelBuilder.Entity<SecurityUserDetail>().HasRequired(p => p.SecurityUser).WithMany(p => p.SecurityUserDetails).HasForeignKey(p => p.SecurityUserID);
            modelBuilder.Entity<SecurityUserDetail>().HasRequired(p => p.SecurityPrivilege).WithMany(p => p.SecurityUserDetails).HasForeignKey(p => p.PrivilegeID);
            modelBuilder.Entity<SecurityPrivilegeAction>().HasRequired(p => p.SecurityPrivilege).WithMany(p => p.SecurityPrivilegeActions).HasForeignKey(p => p.SecurityPrivilegeID);
            // Both the key column and the navigation are optional, so a user may have no default
            // menu. WithMany() with no argument gives SystemMenu no collection of users.
            modelBuilder.Entity<SecurityUser>().HasOptional(p => p.SystemMenu).WithMany().HasForeignKey(p => p.DefaultMenuCode);
            // The parameter side is optional because ConfigParameter.ModifiedBy is nullable.
            modelBuilder.Entity<SecurityUser>().HasMany(p => p.ConfigParameters).WithOptional().HasForeignKey(p => p.ModifiedBy);
            modelBuilder.Entity<SecurityUser>().HasMany(p => p.UsersTermsAndConditions).WithRequired().HasForeignKey(p => p.UserCode);
            // Two links run to the same user table, so each needs its key named.
            // AC_AuthorityDelegation holds the delegations a user gives (FromSecurityUserCode).
            // AC_AuthorityDelegation1 holds those the user receives (ToSecurityUserCode).
            modelBuilder.Entity<SecurityUser>().HasMany(p => p.AC_AuthorityDelegation).WithRequired().HasForeignKey(p => p.FromSecurityUserCode);
            modelBuilder.Entity<SecurityUser>().HasMany(p => p.AC_AuthorityDelegation1).WithRequired().HasForeignKey(p => p.ToSecurityUserCode);
            // Section points at MappingResource three times, for program, college and department.
            // Each link is optional, and MappingResource keeps no collection back.
            modelBuilder.Entity<Section>().HasOptional(p => p.MappingResource).WithMany().HasForeignKey(p => p.ProgramMappingCode);
            modelBuilder.Entity<Section>().HasOptional(p => p.MappingResource1).WithMany().HasForeignKey(p => p.CollegeMappingCode);
            modelBuilder.Entity<Section>().HasOptional(p => p.MappingResource2).WithMany().HasForeignKey(p => p.DepartmentMappingCode);
        }
    }
}
