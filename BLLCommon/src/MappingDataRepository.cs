/*
 * Reads and writes the link between each row of a branch table and a mapping resource, using one
 * of two storage shapes chosen by table code. Section rows carry their three mapping codes in
 * their own columns, while the tables listed in Tables keep one MappingData row per code, stored
 * as text. GetMappingData left-joins so that unmapped rows still appear, and SaveMappingData
 * replaces each row's link and puts the count in OperationResult. Any other table code reads as an
 * empty list and saves nothing.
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
    /// The mapping of the branch's own rows to the mapping resources (MappingResource), by mapping
    /// table: 1 positions, 2 sections (program, college and department on the section itself),
    /// 5 nationalities, 6 cities, 7 contracts; the others are kept in MappingData.
    /// </summary>
    public class MappingDataRepository : BaseRepository
    {
        /// <summary>
        /// Table code whose mapping lives in columns of Sections instead of MappingData; both
        /// methods test it first, so section codes never take the MappingData path.
        /// </summary>
        private const int SectionTable = 2;

        /// <summary>
        /// Maps a table code to its table name and code column. Both strings are pasted into the
        /// SQL text, so only these fixed names reach a query, and adding an entry makes that table
        /// readable and savable through MappingData.
        /// </summary>
        private static readonly Dictionary<int, string[]> Tables = new Dictionary<int, string[]>
        {
            { 1, new[] { "Positions", "PositionCode" } },
            { 5, new[] { "Nationality", "NationalityCode" } },
            { 6, new[] { "Cities", "CityCode" } },
            { 7, new[] { "CentralContract", "ContractCode" } }
        };

        public MappingDataRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }

        /// <summary>
        /// The rows of the mapping table with the mapping resources they are tied to (none for an
        /// unknown table).
        /// </summary>
        public List<MappingDataModel> GetMappingData(int tableCode)
        {
            if (tableCode == SectionTable)
            {
                // The program mapping is returned in MappingCode, the field the other tables use;
                // the college and department codes come back in their own fields.
                return DapperDataLayer.Query<MappingDataModel>(ConnectionString,
                    "SELECT [SectionCode] AS [Code], [Name], [Arabic_Name], [ProgramMappingCode] AS [MappingCode], [CollegeMappingCode], [DepartmentMappingCode] " +
                    "FROM [dbo].[Sections] ORDER BY [SectionCode]").ToList();
            }
            // Any code that is neither 2 nor a key of Tables, such as 3 or 4, gives an empty list
            // rather than an error.
            if (!Tables.TryGetValue(tableCode, out var table))
            {
                return new List<MappingDataModel>();
            }
            // The code is cast to nvarchar(128) on both sides because MappingData.Code holds the
            // codes of every table as text. LEFT JOIN keeps unmapped rows with a null MappingCode;
            // for example, table 5 with nationality 12 mapped to resource 40 yields Code "12" and
            // MappingCode 40.
            return DapperDataLayer.Query<MappingDataModel>(ConnectionString,
                "SELECT CAST(t.[" + table[1] + "] AS nvarchar(128)) AS [Code], t.[Name], t.[Arabic_Name], m.[MappingResourceCode] AS [MappingCode] " +
                "FROM [dbo].[" + table[0] + "] t LEFT JOIN [dbo].[MappingData] m ON m.[TableCode] = @TableCode AND m.[Code] = CAST(t.[" + table[1] + "] AS nvarchar(128)) " +
                "ORDER BY t.[" + table[1] + "]",
                new Dictionary<string, object> { { "TableCode", tableCode } }).ToList();
        }

        /// <summary>
        /// Writes the mapping resources of the rows of the mapping table; OperationResult holds the
        /// rows written.
        /// </summary>
        public void SaveMappingData(List<MappingDataModel> rows, int tableCode)
        {
            int written = 0;
            // A null list writes nothing and leaves OperationResult at 0.
            foreach (var row in rows ?? new List<MappingDataModel>())
            {
                // One parameter set serves both shapes; the college and department values are only
                // read by the Sections update.
                var parameters = new Dictionary<string, object>
                {
                    { "TableCode", tableCode }, { "Code", row.Code }, { "MappingCode", row.MappingCode },
                    { "CollegeMappingCode", row.CollegeMappingCode }, { "DepartmentMappingCode", row.DepartmentMappingCode }
                };
                if (tableCode == SectionTable)
                {
                    // Adds the rows affected, so a section code that matches no row adds 0.
                    written += DapperDataLayer.Execute(ConnectionString,
                        "UPDATE [dbo].[Sections] SET [ProgramMappingCode] = @MappingCode, [CollegeMappingCode] = @CollegeMappingCode, " +
                        "[DepartmentMappingCode] = @DepartmentMappingCode WHERE [SectionCode] = @Code", parameters);
                }
                else if (Tables.ContainsKey(tableCode))
                {
                    // Removing the old link first leaves at most one MappingData row per table and
                    // code; this delete's count is not added.
                    DapperDataLayer.Execute(ConnectionString, "DELETE FROM [dbo].[MappingData] WHERE [TableCode] = @TableCode AND [Code] = @Code", parameters);
                    // A null MappingCode leaves the row unmapped but still counts as 1; otherwise
                    // the insert's row count is added. For example, one mapped row plus one
                    // cleared row gives written = 1 + 1 = 2.
                    written += row.MappingCode.HasValue
                        ? DapperDataLayer.Execute(ConnectionString,
                            "INSERT INTO [dbo].[MappingData] ([TableCode], [Code], [MappingResourceCode]) VALUES (@TableCode, @Code, @MappingCode)", parameters)
                        : 1;
                }
            }
            // Set even when nothing was written, so callers always see this call's count.
            OperationResult = written;
        }
    }
}
