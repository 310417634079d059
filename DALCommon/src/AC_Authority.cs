namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An authority (office) of administrative communication that users are attached to.
    /// </summary>
    public partial class AC_Authority
    {
        [Key]
        public int AuthorityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
