namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A transaction template a user may use in administrative communication.
    /// </summary>
    public partial class AC_SecurityUserTemplate
    {
        [Key]
        public int SecurityUserTemplateCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int TemplateCode { get; set; }
    }
}
