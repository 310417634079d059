using Models.Base;

namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// The penalty request report's data: the work-flow penalty repository, whose report details and
    /// department name the report resolver reads.
    /// </summary>
    public class ReportPenaltyRequestRepository : BLL.WorkFlow.PenaltyRequestRepository
    {
        public ReportPenaltyRequestRepository(string connectionString, Languages language)
            : base(connectionString, language)
        {
        }
    }
}
