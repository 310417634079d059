namespace DAL.Archive
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;


    
    public partial class ArchiveEntities : DbContext
    {
   
        /// <summary>
        /// The connection comes from the connectionString argument. Lazy loading and automatic
        /// change detection are turned off, so related rows must be loaded explicitly and modified
        /// entities marked through the entry state before saving.
        /// </summary>
        public ArchiveEntities(string connectionString)
            : base(string.Format("metadata=res://DAL.Archive;provider=System.Data.SqlClient;provider connection string='{0}'", connectionString))
        {
            this.Configuration.LazyLoadingEnabled = false;
            this.Configuration.AutoDetectChangesEnabled = false;
        }

        /// <summary>
        /// Uses the named connection string from configuration and keeps the default lazy loading
        /// and change detection.
        /// </summary>
        public ArchiveEntities()
            : base("name=ArchiveEntities")
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The model comes from the EDMX metadata; reaching code-first model building throws so
            // a missing mapping fails loudly.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<Arc_File> Arc_File { get; set; }
        public virtual DbSet<Arc_Folder> Arc_Folder { get; set; }
        public virtual DbSet<SecurityUser> SecurityUser { get; set; }
        public virtual DbSet<Employees> Employees { get; set; }
        public virtual DbSet<Arc_Delegation> Arc_Delegation { get; set; }
        public virtual DbSet<Sections> Sections { get; set; }

        public virtual DbSet<Arc_Tages> Arc_Tages { get; set; }
        public virtual DbSet<Arc_FileTages> Arc_FileTages { get; set; }
        public virtual DbSet<Arc_FolderPrivilege> Arc_FolderPrivilege { get; set; }
        public virtual DbSet<Arc_FolderPrivilegeDetail> Arc_FolderPrivilegeDetail { get; set; }
        public virtual DbSet<SecurityGroup> SecurityGroup { get; set; }
    }
}
