/*
 * One forgot-password request of a user: its id, the user code and name, when it was made, an int
 * code and an optional ChangeValidUntilDate.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SecurityUserForgotPasswordModel
    {
        /// <summary>
        /// Nullable, so a request can exist without this date set.
        /// </summary>
        public DateTime? ChangeValidUntilDate { get; set; }
        public DateTime CreationDate { get; set; }
        public int ForgotPasswordId { get; set; }
        public int SecurityUserCode { get; set; }
        public string UserName { get; set; }
        public int VercationCode { get; set; }
    }
}
