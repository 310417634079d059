namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An administrative-communication authority whose transactions a user may export.
    /// </summary>
    public partial class AC_SecurityUserExportAuthority
    {
        [Key]
        public int SecurityUserExportAuthorityCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int AuthorityCode { get; set; }
    }
}
