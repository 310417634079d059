using System;
using System.Collections.Generic;

namespace Models.Common.LicenseDetails
{
    /// <summary>
    /// A row of the applicants' accounts (ForeignerUser) as the password re-encryption reads it.
    /// </summary>
    public class ForeignerUser
    {
        public int ForeignerUserCode { get; set; }
        public string Password { get; set; }
    }
}
