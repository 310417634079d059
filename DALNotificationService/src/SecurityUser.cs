namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A user, as the mailings name who created or changed them.
    /// </summary>
    [Table("SecurityUser")]
    public partial class SecurityUser
    {
        [Key]
        public int SecurityUserCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
