namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A transaction level a user may see in administrative communication.
    /// </summary>
    public partial class AC_SecurityUserLevel
    {
        [Key]
        public int SecurityUserLevelCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int LevelCode { get; set; }
    }
}
