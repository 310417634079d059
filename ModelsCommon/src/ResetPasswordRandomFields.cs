/*
 * Holds a user name, a password and English and Arabic names for a password reset.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class ResetPasswordRandomFields
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string UserName { get; set; }
    }
}
