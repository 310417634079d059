/*
 * Carries an administration user's sign-in name, password and its confirmation, names, e-mail,
 * flags and language, with no checks of its own.
 */
using System;

namespace Models.License
{
    /// <summary>
    /// A user of the licence administration screens.
    /// </summary>
    public class SecurityUserModel
    {
        public int? SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nothing in this class compares it with Password.
        /// </summary>
        public string PasswordConfirm { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Email { get; set; }
        public bool IsActive { get; set; }
        public bool IsAdmin { get; set; }
        public string Lang { get; set; }
    }
}
