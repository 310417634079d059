using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace DAL.License
{
    /// <summary>
    /// The licence database: customers and their branches, the modules each is licensed for,
    /// the history of those rows, the news sent to customers and the users of the licence screens.
    /// The schema is the database's own: the context neither creates nor migrates it.
    /// </summary>
    public class LicenseEntities : DbContext
    {
        static LicenseEntities()
        {
            Database.SetInitializer<LicenseEntities>(null);
        }

        public LicenseEntities(string connectionString)
            : base(connectionString)
        {
        }

        public virtual DbSet<Company> Companies { get; set; }
        public virtual DbSet<CompanyTransactionHistory> CompanyTransactionHistories { get; set; }
        public virtual DbSet<Branch> Branches { get; set; }
        public virtual DbSet<BranchTransactionHistory> BranchTransactionHistories { get; set; }
        public virtual DbSet<AppModule> AppModules { get; set; }
        public virtual DbSet<AppModuleBranch> AppModuleBranches { get; set; }
        public virtual DbSet<CustomerModuleLicense> CustomerModuleLicenses { get; set; }
        public virtual DbSet<News> News { get; set; }
        public virtual DbSet<NewsCustomer> NewsCustomers { get; set; }
        public virtual DbSet<SecurityUser> SecurityUsers { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Tables are named after their entities, and each key is the entity's own "<Name>Code"
            // column; a branch is keyed by BranchId (its BranchCode is the code the customer knows).
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Properties().Where(p => p.Name == p.DeclaringType.Name + "Code").Configure(p => p.IsKey());
            modelBuilder.Entity<Branch>().HasKey(p => p.BranchId);
        }
    }
}
