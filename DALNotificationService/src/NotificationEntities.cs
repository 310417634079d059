namespace DAL.NotificationService
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration.Conventions;

    /// <summary>
    /// The notification tables of a branch database: the notification kinds with their templates and
    /// receivers, the flags of what was sent, the push log, the payslip and vacation-balance mailings,
    /// the employee groups, and the employee, period, level and user rows they point at. The schema
    /// is the database's own: the context neither creates nor migrates it.
    /// </summary>
    public class NotificationEntities : DbContext
    {
        static NotificationEntities()
        {
            Database.SetInitializer<NotificationEntities>(null);
        }

        public NotificationEntities(string connectionString)
            : base(connectionString)
        {
        }

        public virtual DbSet<NotificationTemplateType> NotificationTemplateTypes { get; set; }
        public virtual DbSet<NotificationTemplate> NotificationTemplates { get; set; }
        public virtual DbSet<NotificationRecieverDetail> NotificationRecieverDetails { get; set; }
        public virtual DbSet<NotificationUserType> NotificationUserTypes { get; set; }
        public virtual DbSet<NotificationLookup> NotificationLookups { get; set; }
        public virtual DbSet<NotificationFlag> NotificationFlags { get; set; }
        public virtual DbSet<NotificationServiceLog> NotificationServiceLogs { get; set; }
        public virtual DbSet<Notification> Notifications { get; set; }
        public virtual DbSet<NotifPaySlip> NotifPaySlips { get; set; }
        public virtual DbSet<NotifPaySlipDetail> NotifPaySlipDetails { get; set; }
        public virtual DbSet<NotifVactionDue> NotifVactionDues { get; set; }
        public virtual DbSet<NotifVactionDueDetail> NotifVactionDueDetails { get; set; }
        public virtual DbSet<NotifEmployeesGroup> NotifEmployeesGroups { get; set; }
        public virtual DbSet<NotifEmployeesGroupDetail> NotifEmployeesGroupDetails { get; set; }
        public virtual DbSet<Employee> Employees { get; set; }
        public virtual DbSet<Period> Periods { get; set; }
        public virtual DbSet<Level> Levels { get; set; }
        public virtual DbSet<SecurityUser> SecurityUsers { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();

            // A mailing points at two periods and two users: each link has its own foreign key column.
            modelBuilder.Entity<NotifVactionDue>().HasRequired(p => p.Period1).WithMany().HasForeignKey(p => p.Period).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifVactionDue>().HasRequired(p => p.Period2).WithMany().HasForeignKey(p => p.ConPeriod).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifVactionDue>().HasOptional(p => p.SecurityUser).WithMany().HasForeignKey(p => p.CreatedBy).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifVactionDue>().HasOptional(p => p.SecurityUser1).WithMany().HasForeignKey(p => p.ModifiedBy).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifPaySlip>().HasRequired(p => p.Month).WithMany().HasForeignKey(p => p.Period).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifPaySlip>().HasOptional(p => p.CreatedByUser).WithMany().HasForeignKey(p => p.CreatedBy).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifPaySlip>().HasOptional(p => p.ModifiedByUser).WithMany().HasForeignKey(p => p.ModifiedBy).WillCascadeOnDelete(false);
            modelBuilder.Entity<NotifEmployeesGroupDetail>().HasRequired(p => p.NotifEmployeesGroup).WithMany(p => p.NotifEmployeesGroupDetails).HasForeignKey(p => p.NotifEmployeeGroupId);
            modelBuilder.Entity<NotificationFlag>().HasRequired(p => p.NotificationTemplateType).WithMany(p => p.NotificationFlags).HasForeignKey(p => p.NotificationTypeCode);
        }
    }
}
