using BLL.WorkFlow;
using Models.Base;

namespace BLL.Common
{
    /// <summary>
    /// The new hire request report: the report data are read by the queries of
    /// <see cref="NewHireRequestRepository"/> (GetNewHireReportDetails, GetNewHireImageReport).
    /// </summary>
    public class ReportNewHireRequestRepository : NewHireRequestRepository
    {
        public ReportNewHireRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
