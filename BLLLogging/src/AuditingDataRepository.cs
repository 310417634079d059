/*
 * Stores audit entries in the AuditingData table and reads them back, either one by id or as a
 * filtered, sorted page. Log turns an AuditDataModel into a LogInfo whose old and new records are
 * JSON text. GetLogs builds its WHERE clause from the search, its ORDER BY through OrderBy and its
 * paging clause, then counts and reads with the same filter.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using BLL.Base;
using Dapper;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Logging;
using Newtonsoft.Json;

namespace BLL.Logging
{
    /// <summary>
    /// Writes and reads the audit log, the table AuditingData of the branch's log database (the
    /// connection string this repository is built with).
    /// </summary>
    public class AuditingDataRepository : BaseRepository
    {
        /// <summary>
        /// Holds the property names of LogInfo, read once. A sort column is used only on an exact,
        /// case-sensitive match, so LogDate is kept and logdate is dropped, and no other text
        /// reaches the ORDER BY.
        /// </summary>
        private static readonly string[] SortableColumns = typeof(LogInfo).GetProperties().Select(p => p.Name).ToArray();

        private const string Columns =
            "AuditDataId, AuditType, Remarks, RemarksAr, EntityName, OldEntity, NewEntity, LogDate, UserCode, MenuCode, ModuleCode, " +
            "UserDescription, UserDescriptionAr, MenuDescription, MenuDescriptionAr, IPAddress, UserNameWin";

        public AuditingDataRepository(string loggingConnectionString, Languages language)
            : base(loggingConnectionString, language)
        {
        }

        /// <summary>
        /// Stores one entry; the old and new records are kept as JSON, named after the type of the
        /// record.
        /// </summary>
        public void Log(AuditDataModel item, int moduleCode = 0)
        {
            // EntityName is the runtime type name of the new record, or of the old one when there
            // is no new record; it stays null when both are null.
            var entry = new LogInfo
            {
                AuditDataId = Guid.NewGuid(),
                AuditType = item.AuditType,
                Remarks = item.Remarks,
                RemarksAr = item.RemarksAr,
                EntityName = (item.NewEntity ?? item.OldEntity)?.GetType().Name,
                OldEntity = item.OldEntity == null ? null : JsonConvert.SerializeObject(item.OldEntity),
                NewEntity = item.NewEntity == null ? null : JsonConvert.SerializeObject(item.NewEntity),
                LogDate = item.LogDate,
                UserCode = item.UserCode,
                MenuCode = item.MenuCode,
                ModuleCode = moduleCode,
                UserDescription = item.UserDescription,
                UserDescriptionAr = item.UserDescriptionAr,
                MenuDescription = item.MenuDescription,
                MenuDescriptionAr = item.MenuDescriptionAr,
                IPAddress = item.IPAddress,
                UserNameWin = item.UserNameWin
            };
            using (var connection = new SqlConnection(ConnectionString))
            {
                // The parameter list is made from Columns by splitting on commas and trimming, so
                // "AuditDataId, AuditType" becomes "@AuditDataId, @AuditType". OperationResult
                // holds the number of rows inserted.
                OperationResult = connection.Execute(
                    "INSERT INTO [dbo].[AuditingData] (" + Columns + ") VALUES (" +
                    string.Join(", ", Columns.Split(',').Select(c => "@" + c.Trim())) + ")",
                    entry);
            }
        }

        /// <summary>
        /// One page of the entries the search matches, the newest first unless the request sorts
        /// by other columns.
        /// </summary>
        public PagingResult<LogInfo> GetLogs(AuditDataSearch search, PagingRequest pagingRequest)
        {
            // Starting with 1 = 1 lets every filter begin with AND; a null search adds no filter,
            // so every entry matches.
            var where = new StringBuilder(" WHERE 1 = 1");
            var parameters = new DynamicParameters();
            if (search?.FromDate != null)
            {
                where.Append(" AND LogDate >= @FromDate");
                parameters.Add("FromDate", search.FromDate.Value.Date);
            }
            if (search?.ToDate != null)
            {
                where.Append(" AND LogDate < @ToDate");
                // The end day is taken whole: any ToDate becomes midnight at the start of the next
                // day and is compared with <, so an entry at 23:59 on that day still matches.
                parameters.Add("ToDate", search.ToDate.Value.Date.AddDays(1));
            }
            if (search?.UserCode != null)
            {
                where.Append(" AND UserCode = @UserCode");
                parameters.Add("UserCode", search.UserCode.Value);
            }
            if (search?.MenuCode != null)
            {
                where.Append(" AND MenuCode = @MenuCode");
                parameters.Add("MenuCode", search.MenuCode.Value);
            }
            if (search?.AuditType != null)
            {
                where.Append(" AND AuditType = @AuditType");
                parameters.Add("AuditType", (int)search.AuditType.Value);
            }
            if (!string.IsNullOrWhiteSpace(search?.Text))
            {
                where.Append(" AND (UserDescription LIKE @Text OR MenuDescription LIKE @Text OR Remarks LIKE @Text)");
                // The trimmed text is wrapped in %, so it matches anywhere in the three columns.
                parameters.Add("Text", "%" + search.Text.Trim() + "%");
            }

            var sql = new StringBuilder("SELECT " + Columns + " FROM [dbo].[AuditingData]").Append(where).Append(OrderBy(pagingRequest?.Sort));
            // With no request, or with PageSize 0, every matching row is returned. OFFSET is valid
            // here because OrderBy always yields an ORDER BY.
            if (pagingRequest != null && pagingRequest.PageSize > 0)
            {
                sql.Append(" OFFSET @Skip ROWS FETCH NEXT @Take ROWS ONLY");
                // A page below 1 counts as 1; page 3 with size 20 skips 40 rows and takes 20.
                parameters.Add("Skip", (Math.Max(pagingRequest.Page, 1) - 1) * pagingRequest.PageSize);
                parameters.Add("Take", pagingRequest.PageSize);
            }

            using (var connection = new SqlConnection(ConnectionString))
            {
                // Count uses the same filter without paging, so it is the total number of matches,
                // not the size of the page.
                return new PagingResult<LogInfo>
                {
                    Count = connection.ExecuteScalar<int>("SELECT COUNT(*) FROM [dbo].[AuditingData]" + where, parameters),
                    Items = connection.Query<LogInfo>(sql.ToString(), parameters).ToList()
                };
            }
        }

        /// <summary>
        /// The entry with the id, or null.
        /// </summary>
        public LogInfo GetLog(Guid id)
        {
            using (var connection = new SqlConnection(ConnectionString))
            {
                return connection.Query<LogInfo>(
                    "SELECT " + Columns + " FROM [dbo].[AuditingData] WHERE AuditDataId = @AuditDataId",
                    new { AuditDataId = id }).FirstOrDefault();
            }
        }

        /// <summary>
        /// ORDER BY from the request's sort columns; only columns of LogInfo are taken.
        /// </summary>
        private static string OrderBy(IEnumerable<SortObject> sorts)
        {
            var terms = (sorts ?? Enumerable.Empty<SortObject>())
                .Where(s => s != null && SortableColumns.Contains(s.ColumnName))
                .Select(s => s.ColumnName + (s.SortDirection == SortDirection.Desc ? " DESC" : " ASC"))
                .ToList();
            // Sorts of AuditType Desc and LogDate Asc give ORDER BY AuditType DESC, LogDate ASC.
            // With no valid sort, the newest entries come first.
            return " ORDER BY " + (terms.Count > 0 ? string.Join(", ", terms) : "LogDate DESC");
        }
    }
}
