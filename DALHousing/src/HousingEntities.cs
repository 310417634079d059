/*
 * Entity Framework context over a branch database's housing tables: employees' places in staff
 * rooms, the rooms, their buildings, the housing and room types, and the employees. The
 * constructor wraps the given SQL connection string in an entity connection string whose model is
 * read from the assembly's resources.
 */
namespace DAL.Housing
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;

    public partial class HousingEntities : DbContext
    {
        /// <summary>
        /// Opens the branch database given, with the model read from the assembly's resources.
        /// </summary>
        public HousingEntities(string connectionString)
            : base(string.Format("metadata=res://DAL.Housing;provider=System.Data.SqlClient;provider connection string='{0}'", connectionString))
        {
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Code First model building is refused, so the context works only with the model
            // metadata named in its connection string.
            throw new UnintentionalCodeFirstException();
        }

        public virtual DbSet<HousingTransaction> HousingTransaction { get; set; }
        public virtual DbSet<StaffRoom> StaffRoom { get; set; }
        public virtual DbSet<HousingBuilding> HousingBuilding { get; set; }
        public virtual DbSet<HousingType> HousingType { get; set; }
        public virtual DbSet<StaffRoomType> StaffRoomType { get; set; }
        public virtual DbSet<Employees> Employees { get; set; }
    }
}
