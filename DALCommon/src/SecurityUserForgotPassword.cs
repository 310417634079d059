/*
 * Forgot-password record holding a user code, an int VercationCode, a creation time, an optional
 * valid-until date and a validity flag, with no navigation properties.
 */
namespace DAL.Common
{
    using System;
    
    public partial class SecurityUserForgotPassword
    {
        public int ForgotPasswordId { get; set; }
        public int SecurityUserCode { get; set; }
        public int VercationCode { get; set; }
        public System.DateTime CreationDate { get; set; }
        public Nullable<System.DateTime> ChangeValidUntilDate { get; set; }
        public bool IsValidVercation { get; set; }
    }
}
