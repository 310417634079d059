/*
 * Reads the SQL Server catalog views (sys.schemas, sys.tables, INFORMATION_SCHEMA.COLUMNS) of
 * whatever database ConnectionString opens, so the results show only what that login can see
 * there. A caller can go from a schema id to its tables, then from a table name to its columns.
 * AddSqlInterfaceHistory is the only write, and it reports through the inherited OperationResult.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Base45;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// What the SQL interface screen shows of the branch database: its schemas, their tables and a
    /// table's columns, and the history of the queries run (SqlInterfaceHistory).
    /// </summary>
    public class SqlInterfaceTabelNameRepository : BaseRepository
    {
        public SqlInterfaceTabelNameRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        public List<SqlInterfaceTabelNameModel> GetAllSchemas()
        {
            // Only SchemaId and SchemaName are filled; TabelName stays unset on these rows.
            return DapperDataLayer.Query<SqlInterfaceTabelNameModel>(ConnectionString,
                "SELECT [schema_id] AS [SchemaId], [name] AS [SchemaName] FROM [sys].[schemas] ORDER BY [name]").ToList();
        }

        /// <summary>
        /// The tables of the schema, by name.
        /// </summary>
        public List<SqlInterfaceTabelNameModel> GetAllTables(int schemaId)
        {
            // The join supplies the schema name, because sys.tables carries only schema_id. An
            // unknown schemaId gives an empty list.
            return DapperDataLayer.Query<SqlInterfaceTabelNameModel>(ConnectionString,
                    "SELECT t.[schema_id] AS [SchemaId], s.[name] AS [SchemaName], t.[name] AS [TabelName] " +
                    "FROM [sys].[tables] t INNER JOIN [sys].[schemas] s ON s.[schema_id] = t.[schema_id] " +
                    "WHERE t.[schema_id] = @SchemaId ORDER BY t.[name]",
                    new Dictionary<string, object> { { "SchemaId", schemaId } })
                .ToList();
        }

        /// <summary>
        /// The columns of the table, in their order.
        /// </summary>
        public List<SqlInterfaceColumnsNameModel> GetCoulmnByTabelName(string tableName)
        {
            // The filter is on TABLE_NAME alone, so tables with that name in several schemas all
            // add their columns. ORDINAL_POSITION keeps the order in which the columns were
            // declared.
            return DapperDataLayer.Query<SqlInterfaceColumnsNameModel>(ConnectionString,
                    "SELECT [COLUMN_NAME] AS [ColumnName], [DATA_TYPE] AS [DataType] FROM [INFORMATION_SCHEMA].[COLUMNS] " +
                    "WHERE [TABLE_NAME] = @TableName ORDER BY [ORDINAL_POSITION]",
                    new Dictionary<string, object> { { "TableName", tableName } })
                .ToList();
        }

        public void AddSqlInterfaceHistory(SqlInterfaceHistoryModel model)
        {
            // Stores only the query text, when it ran and who ran it; the query itself is not
            // executed here.
            OperationResult = DapperDataLayer.Execute(ConnectionString,
                "INSERT INTO [dbo].[SqlInterfaceHistory] ([Quary], [RunDate], [RunBy]) VALUES (@Quary, @RunDate, @RunBy)",
                new Dictionary<string, object> { { "Quary", model.Quary }, { "RunDate", model.RunDate }, { "RunBy", model.RunBy } });
        }
    }
}
