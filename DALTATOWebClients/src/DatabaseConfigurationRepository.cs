namespace DALTATOWebClients
{
    using System.Data;
    using System.Data.SqlClient;
    using Dapper;

    /// <summary>
    /// Runs maintenance statements (recovery model, shrink, backup) on the database of a connection.
    /// </summary>
    public class DatabaseConfigurationRepository
    {
        private readonly string _connectionString;

        public DatabaseConfigurationRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Runs one batch as it is; a batch that fails throws its SqlException.
        /// </summary>
        public int UpdateDatabase(string script)
        {
            using IDbConnection cnn = new SqlConnection(_connectionString);
            return cnn.Execute(script);
        }
    }
}
