/*
 * Adapts the audit log to the system monitoring screen: its search is mapped onto GetLogs, and
 * each returned LogInfo is copied into an AuditActionModel.
 */
using System.Linq;
using DALTATOArchitectureBase.Paging;
using Models.Base;
using Models.Common;
using Models.Logging;

namespace BLL.Logging
{
    /// <summary>
    /// The audit log as the system monitoring screen reads it: the entries of AuditingData, with
    /// the screen's filters and quick search.
    /// </summary>
    public class AuditingRepository : AuditingDataRepository
    {
        public AuditingRepository(string loggingConnectionString, Languages language)
            : base(loggingConnectionString, language)
        {
        }

        public PagingResult<AuditActionModel> GetAllAuditActions(AuditActionModel search, bool isQuickSearch, string quickSearch, PagingRequest pagingRequest)
        {
            // Only the user, menu and dates are taken from the search, and no audit type filter is
            // passed. The quick search text is used only when isQuickSearch is true.
            var logs = GetLogs(new AuditDataSearch
            {
                UserCode = search?.UserCode,
                MenuCode = search?.MenuCode,
                FromDate = search?.FromDate,
                ToDate = search?.ToDate,
                Text = isQuickSearch ? quickSearch : null
            }, pagingRequest);
            // Count is the total of matches over all pages. The Arabic descriptions and the old
            // and new records are not copied.
            return new PagingResult<AuditActionModel>
            {
                Count = logs.Count,
                Items = logs.Items.Select(p => new AuditActionModel
                {
                    UserCode = p.UserCode,
                    MenuCode = p.MenuCode,
                    AuditType = p.AuditType,
                    LogDate = p.LogDate,
                    Remarks = p.Remarks,
                    EntityName = p.EntityName,
                    UserDescription = p.UserDescription,
                    MenuDescription = p.MenuDescription,
                    IPAddress = p.IPAddress,
                    UserNameWin = p.UserNameWin
                }).ToList()
            };
        }
    }
}
