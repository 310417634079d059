using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Dapper;

namespace DALTATO.Dapper
{
    /// <summary>
    /// Runs SQL on a SQL Server connection through Dapper. Each call opens its own connection from
    /// the connection string and closes it before returning; parameters are passed by name (with
    /// or without the leading @).
    /// </summary>
    public static class DapperDataLayer
    {
        /// <summary>
        /// Rows of the query mapped onto T by column name, read in full before the connection closes.
        /// </summary>
        public static List<T> Query<T>(string connectionString, string sql, IDictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Query<T>(sql, ToParameters(parameters)).ToList();
            }
        }

        /// <summary>
        /// Rows of the query as dynamic objects, one property a column.
        /// </summary>
        public static IEnumerable<dynamic> Query(string connectionString, string sql, IDictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Query(sql, ToParameters(parameters)).ToList();
            }
        }

        /// <summary>
        /// Runs a command and returns the number of rows it affected.
        /// </summary>
        public static int Execute(string connectionString, string sql, IDictionary<string, object> parameters = null)
        {
            using (var connection = new SqlConnection(connectionString))
            {
                return connection.Execute(sql, ToParameters(parameters));
            }
        }

        private static DynamicParameters ToParameters(IDictionary<string, object> parameters)
        {
            if (parameters == null)
                return null;
            var dynamicParameters = new DynamicParameters();
            foreach (var parameter in parameters)
                dynamicParameters.Add(parameter.Key, parameter.Value);
            return dynamicParameters;
        }
    }
}
