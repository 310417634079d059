/*
 * Checks SecurityRepository's lockout rule over recent login results and its new-password policy
 * codes.
 */
using System.Collections.Generic;
using BLL.Common;
using Xunit;

namespace Common.Tests
{
    public class LoginRuleTests
    {
        /// <summary>
        /// Each login result is a byte, 1 for failed and 2 for success, and the list holds nullable
        /// bytes.
        /// </summary>
        private const byte Failed = 1;
        private const byte Success = 2;

        [Fact]
        public void FiveFailuresInARowLockTheUserNameOut()
        {
            // Five failures in a row lock the user out. A success in between clears the count, and
            // four failures are not enough.
            Assert.True(SecurityRepository.IsLockedOut(new List<byte?> { Failed, Failed, Failed, Failed, Failed }));
            Assert.False(SecurityRepository.IsLockedOut(new List<byte?> { Failed, Failed, Success, Failed, Failed }));
            Assert.False(SecurityRepository.IsLockedOut(new List<byte?> { Failed, Failed, Failed, Failed }));
        }

        [Fact]
        public void NewPasswordIsCheckedAgainstThePolicyInOrder()
        {
            var rules = new SecurityRepository.PasswordRules { Count = 8, Number = true, Characters = true, Symbols = true };

            // Each case breaks one rule only. Reusing the old password gives -2, no digit -3, no
            // letter -4, no symbol -5, fewer than 8 characters -6; a password meeting every rule
            // gives 1.
            Assert.Equal(-2, SecurityRepository.ValidateNewPassword("Old#pass1", "Old#pass1", rules));
            Assert.Equal(-3, SecurityRepository.ValidateNewPassword("abc#defgh", "old", rules));
            Assert.Equal(-4, SecurityRepository.ValidateNewPassword("123#45678", "old", rules));
            Assert.Equal(-5, SecurityRepository.ValidateNewPassword("abc123456", "old", rules));
            Assert.Equal(-6, SecurityRepository.ValidateNewPassword("a#1", "old", rules));
            Assert.Equal(1, SecurityRepository.ValidateNewPassword("abc#12345", "old", rules));
        }
    }
}
