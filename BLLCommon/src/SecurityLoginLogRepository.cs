/*
 * Reads the sign-in log through a context that this repository creates and disposes. Both public
 * queries pass the log rows through Filter for the quick search, then through ToModels for the
 * projection, so each result is built as one composed query. One query pages every matching
 * attempt; the other keeps only the newest attempt per user name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Base;
using DAL.Common;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;

namespace BLL.Common
{
    /// <summary>
    /// The log of sign-in attempts of a branch database, as the register history screen shows it.
    /// </summary>
    public class SecurityLoginLogRepository : BaseRepository, IDisposable
    {
        private readonly CommonEntities _dbContext;
        private bool _disposed;

        public SecurityLoginLogRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
            _dbContext = new CommonEntities(connectionString);
        }

        /// <summary>
        /// Every attempt, newest first; a quick search keeps those whose user name, Windows user
        /// name or address contains the text.
        /// </summary>
        public PagingResult<SecurityLoginLogModel> GetAllSecurityLoginLog(AuditActionModel search, bool isQuickSearch, string quickSearch, PagingRequest pagingRequest)
        {
            // The rows are ordered before projection and paging, so each page is cut from the
            // newest-first order of the filtered rows.
            return ToModels(Filter(_dbContext.SecurityLoginLogs, isQuickSearch, quickSearch)
                .OrderByDescending(p => p.LoginDate))
                .ToPagingResult(pagingRequest);
        }

        /// <summary>
        /// The newest attempt of each user name.
        /// </summary>
        public List<SecurityLoginLogModel> RegisterHistoryLastLogin(bool isQuickSearch, string quickSearch)
        {
            // Grouping keeps only the latest row of each UserName: a name with attempts at two
            // times keeps just the later one.
            var lastLogins = Filter(_dbContext.SecurityLoginLogs, isQuickSearch, quickSearch)
                .GroupBy(p => p.UserName)
                .Select(g => g.OrderByDescending(p => p.LoginDate).FirstOrDefault());
            // The groups are sorted again so that the names with the most recent attempt come
            // first.
            return ToModels(lastLogins.OrderByDescending(p => p.LoginDate)).ToList();
        }

        private static IQueryable<SecurityLoginLog> Filter(IQueryable<SecurityLoginLog> logs, bool isQuickSearch, string quickSearch)
        {
            // When isQuickSearch is false, or the text is empty or whitespace, the rows are
            // returned unfiltered.
            if (isQuickSearch && !string.IsNullOrWhiteSpace(quickSearch))
            {
                string text = quickSearch.Trim();
                // A row matches when any one of the three columns contains the trimmed text.
                logs = logs.Where(p => p.UserName.Contains(text) || p.WinUserName.Contains(text) || p.IPAddress.Contains(text));
            }
            return logs;
        }

        private static IQueryable<SecurityLoginLogModel> ToModels(IQueryable<SecurityLoginLog> logs)
        {
            // A null LoginDate becomes DateTime.MinValue and a null Status becomes 0, so both
            // fields always get a value.
            return logs.Select(p => new SecurityLoginLogModel
            {
                SecurityUserCode = p.SecurityUserCode,
                UserName = p.UserName,
                WinUserName = p.WinUserName,
                IPAddress = p.IPAddress,
                LoginType = p.LoginType,
                LoginDate = p.LoginDate ?? DateTime.MinValue,
                Status = p.Status ?? 0
            });
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call, or a call with disposing false, leaves the context untouched but
            // still marks the object disposed.
            if (!_disposed && disposing)
            {
                _dbContext.Dispose();
            }
            _disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
