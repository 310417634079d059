namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A transaction type a user may see in administrative communication.
    /// </summary>
    public partial class AC_SecurityUserTransType
    {
        [Key]
        public int SecurityUserTransTypeCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int TransTypeCode { get; set; }
    }
}
