using System.Linq;
using DAL.Recruitment;
using Xunit;

namespace Recruitment.Tests
{
    /// <summary>
    /// RecruitmentEntities reads its model from the resources of DAL.Recruitment; these queries are
    /// only translated into SQL, never sent, so no database is needed. The recruitment tables are
    /// the branch database's Rec_ tables; positions are its Positions table.
    /// </summary>
    public class RecruitmentEntitiesModelTests
    {
        [Fact]
        public void Positions_not_online_are_those_no_online_published_job_is_open_on()
        {
            using (var context = new RecruitmentEntities(null))
            {
                // The shape JobRepository.GetNotOnlineJobs uses.
                var online = context.RecruitJob.Where(p => p.IsOnline).Select(p => p.PositionCode);
                string sql = context.Job.Where(p => !online.Contains(p.JobCode)).ToString();

                Assert.Contains("FROM [dbo].[Positions] AS [Extent1]", sql);
                Assert.Contains("[dbo].[Rec_RecruitJob] AS [Extent2]", sql);
                Assert.Contains("[Extent2].[PositionCode] = [Extent1].[PositionCode]", sql);
                Assert.Contains("[Extent2].[IsOnline] = 1", sql);
            }
        }
    }
}
