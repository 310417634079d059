namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// One value (LookupDetailCode) of a notification look-up list (LookupCode, see the Firebase EmailLookup).
    /// </summary>
    [Table("NotificationLookup")]
    public partial class NotificationLookup
    {
        [Key, Column(Order = 0)]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int LookupCode { get; set; }
        [Key, Column(Order = 1)]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int LookupDetailCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
