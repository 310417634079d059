/*
 * Holds a password string with a nullable code, so a row can exist without a code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class BlockedPasswordsModel
    {
        public int? BlockedPasswordCode { get; set; }
        public string Password { get; set; }
    }
}
