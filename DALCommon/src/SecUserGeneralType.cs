namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A general (employee) type a user may see.
    /// </summary>
    public partial class SecUserGeneralType
    {
        [Key]
        public int SecUserGeneralTypeCode { get; set; }
        public int SecurityUserCode { get; set; }
        public byte GeneralTypeCode { get; set; }
    }
}
