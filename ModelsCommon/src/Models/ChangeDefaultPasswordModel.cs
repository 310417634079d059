/*
 * Holds a default-password change: the user, branch, old password, new password and confirmation,
 * plus the password policy fields of a length count and three flags. Nothing here checks Password
 * against ConfirmPassword or against the policy fields; the class only carries them.
 */
using System;
using System.Collections.Generic;

namespace Models.Common.Models
{
    public class ChangeDefaultPasswordModel
    {
        public int BranchId { get; set; }
        public string ConfirmPassword { get; set; }
        public string OldPassword { get; set; }
        public string Password { get; set; }
        public bool PasswordCharacters { get; set; }
        public int PasswordCount { get; set; }
        public bool PasswordNumber { get; set; }
        public bool PasswordSymbols { get; set; }
        public string UserName { get; set; }
    }
}
