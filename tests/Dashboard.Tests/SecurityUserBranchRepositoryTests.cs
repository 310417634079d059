using BLL.ConsolidatedDashboard;
using Models.Base;
using Xunit;

namespace Dashboard.Tests
{
    public class SecurityUserBranchRepositoryTests
    {
        [Fact]
        public void A_missing_user_has_no_branches_to_choose_and_reads_no_database()
        {
            // Neither connection can be opened: a read of either database would throw.
            var repository = new SecurityUserBranchRepository("data source=none", Languages.English);

            Assert.Empty(repository.GetSecurityUserBranchs(null, "1", string.Empty));
        }
    }
}
