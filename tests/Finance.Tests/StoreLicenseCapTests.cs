using BLL.License;
using ERPWeb.Helper;
using Xunit;

namespace Finance.Tests
{
    /// <summary>
    /// The store-count cap reads the licensed count from the value the licensing side issues for one
    /// client or branch code ("count-code-random", encrypted): it counts only for that code.
    /// </summary>
    public class StoreLicenseCapTests
    {
        [Fact]
        public void A_licence_issued_for_the_branch_gives_its_store_count()
        {
            string issued = "5-7-48213".Encrypt();

            Assert.Equal("5", new BranchLicenseSetupRepository("").GetEncryptionLicenseCount(issued, 7));
        }

        [Fact]
        public void A_licence_issued_for_another_branch_allows_no_store()
        {
            var repository = new BranchLicenseSetupRepository("");

            Assert.Equal("0", repository.GetEncryptionLicenseCount("5-8-48213".Encrypt(), 7));
            Assert.Equal("0", repository.GetEncryptionLicenseCount("5-7".Encrypt(), 7));
            Assert.Equal("0", repository.GetEncryptionLicenseCount("not a licence", 7));
        }
    }
}
