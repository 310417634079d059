namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An administrative-communication authority whose transactions a security group may export.
    /// </summary>
    public partial class AC_SecurityGroupExportAuthority
    {
        [Key]
        public int SecurityGroupExportAuthorityCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public int AuthorityCode { get; set; }
    }
}
