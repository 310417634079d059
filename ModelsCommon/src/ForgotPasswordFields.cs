/*
 * Holds the user name and the verification code entered in a forgot-password step.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ForgotPasswordFields
    {
        public string UserName { get; set; }
        public string VercationCode { get; set; }
    }
}
