using System.Data.SqlClient;

namespace BLL.Common
{
    /// <summary>
    /// Runs maintenance statements (one batch at a time, without GO) on the database of the
    /// connection string it is given.
    /// </summary>
    public class DatabaseConfigurationRepository
    {
        private readonly string _connectionString;

        public DatabaseConfigurationRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        /// <summary>
        /// Runs the batch and returns the rows it affected; a blank batch runs nothing.
        /// </summary>
        public int UpdateDatabase(string script)
        {
            if (string.IsNullOrWhiteSpace(script))
            {
                return 0;
            }
            using (var connection = new SqlConnection(_connectionString))
            using (var command = new SqlCommand(script, connection))
            {
                connection.Open();
                return command.ExecuteNonQuery();
            }
        }
    }
}
