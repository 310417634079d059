using System.Data.Entity;

namespace DALTATOInfrastructureBase.Contexts
{
    /// <summary>
    /// Base of the code-first contexts. It keeps the connection string it was built with, since
    /// the connection's own ConnectionString loses the password once the connection has opened,
    /// and the repositories hand it on to the Dapper queries of the services. Navigations load
    /// only when a query includes them (GetAllIncluding), as the services ask for them.
    /// </summary>
    public abstract class DbContextBase : DbContext
    {
        /// <summary>
        /// The connection follows EF's convention: the connection string named after the context
        /// class in the configuration file, else a database named after it.
        /// </summary>
        protected DbContextBase()
        {
            Configuration.LazyLoadingEnabled = false;
        }

        protected DbContextBase(string connectionString)
            : base(connectionString)
        {
            this.connectionString = connectionString;
            Configuration.LazyLoadingEnabled = false;
        }

        private readonly string connectionString;

        /// <summary>
        /// The connection string given to the constructor, else the one the convention found.
        /// </summary>
        public string ConnectionString => connectionString ?? Database.Connection.ConnectionString;
    }
}
