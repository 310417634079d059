/*
 * Builds one AutoMapper configuration from ConsolidatedDashboardAutoMapperConfig and checks it two
 * ways: every map in it is complete, and a branch model chosen for a user maps onto the branch
 * row.
 */
using AutoMapper;
using DAL.Common;
using Models.ConsolidatedDashboard;
using BLL.ConsolidatedDashboard;
using Xunit;

namespace Dashboard.Tests
{
    public class ConsolidatedDashboardMappingTests
    {
        /// <summary>
        /// Static, so the configuration is built once and shared by both tests; CreateMapper gives
        /// each test a mapper from it.
        /// </summary>
        private static readonly MapperConfiguration Configuration = new MapperConfiguration(cfg => ConsolidatedDashboardAutoMapperConfig.Configure(cfg));

        [Fact]
        public void Every_consolidated_dashboard_map_is_complete()
        {
            // Throws if any destination member of any map has no mapping and is not ignored.
            Configuration.AssertConfigurationIsValid();
        }

        [Fact]
        public void A_chosen_branch_of_a_user_becomes_the_row_saved_for_that_user()
        {
            // SecurityUserBranchRepository.SaveUserBranchs maps each chosen branch this way.
            var row = Configuration.CreateMapper().Map<SecurityUserBranchModel, SecurityUserBranch>(
                new SecurityUserBranchModel { SecurityUserCode = 12, BranchCode = 4, BranchName = "North", IsSelected = true });

            Assert.Equal(12, row.SecurityUserCode);
            Assert.Equal(4, row.BranchCode);
            // The model carries no value for this code, so the map must leave it at the int
            // default of 0.
            Assert.Equal(0, row.SecurityUserBranchCode);
        }
    }
}
