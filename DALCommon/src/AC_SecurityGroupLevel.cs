namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A transaction level a security group may see in administrative communication.
    /// </summary>
    public partial class AC_SecurityGroupLevel
    {
        [Key]
        public int SecurityGroupLevelCode { get; set; }
        public int SecurityGroupCode { get; set; }
        public int LevelCode { get; set; }
    }
}
