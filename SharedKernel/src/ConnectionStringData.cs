using System.Configuration;
using System.Data.SqlClient;

namespace SharedKernel
{
    public static class ConnectionStringData
    {
        /// <summary>
        /// A SQL Server connection string for the given server and database. The other settings
        /// (login, options) come from connectionProvider, or when it is null from the
        /// "ConnectionProvider" app setting.
        /// </summary>
        public static string GetConnectionString(string connectionProvider, string serverName, string databaseName)
        {
            var builder = new SqlConnectionStringBuilder(connectionProvider ?? ConfigurationManager.AppSettings["ConnectionProvider"] ?? string.Empty)
            {
                DataSource = serverName ?? string.Empty,
                InitialCatalog = databaseName ?? string.Empty
            };
            return builder.ConnectionString;
        }
    }
}
