namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A transaction type a security group may see in administrative communication.
    /// </summary>
    public partial class AC_SecurityGroupTransType
    {
        [Key]
        public int SecurityGroupTransTypeCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public int TransTypeCode { get; set; }
    }
}
