namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A delegation of a user'\''s authority to another user for a period; the user is linked through both ends.
    /// </summary>
    public partial class AC_AuthorityDelegation
    {
        [Key]
        public int AuthorityDelegationCode { get; set; }
        public int FromSecurityUserCode { get; set; }
        public int ToSecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
        public Nullable<DateTime> StartDate { get; set; }
        public Nullable<DateTime> EndDate { get; set; }
    }
}
