namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A pay slip group a user may see.
    /// </summary>
    public partial class PaySlipPrivilege
    {
        [Key]
        public int PaySlipPrivilegeCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int PayrollGroupCode { get; set; }
    }
}
