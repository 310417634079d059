/*
 * Checks that strings from SecurityRepository.GetRandomString pass ValidateNewPassword under its
 * strictest rules, with Count 10 and the Number, Characters and Symbols flags all set.
 */
using BLL.Common;
using Models.Base;
using Xunit;

namespace Common.Tests
{
    public class SecurityUserControllerTests
    {
        [Fact]
        public void RandomPasswordKeepsTheStrictestPasswordRules()
        {
            var rules = new SecurityRepository.PasswordRules { Count = 10, Number = true, Characters = true, Symbols = true };
            using (var repository = new SecurityRepository("Data Source=127.0.0.1;Initial Catalog=ERP_Branch", Languages.English))
            {
                // Fifty draws, because a single random string could pass by chance.
                for (int i = 0; i < 50; i++)
                {
                    // A result of 1 is what the test takes as acceptance.
                    Assert.Equal(1, SecurityRepository.ValidateNewPassword(repository.GetRandomString(), "old", rules));
                }
            }
        }
    }
}
