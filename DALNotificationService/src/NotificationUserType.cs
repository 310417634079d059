/*
 * Maps the NotificationUserType table: one row per receiver kind, with English and Arabic names,
 * keyed by a code the application assigns because the database does not generate it.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A kind of receiver (NotificationUserTypeEnum).
    /// </summary>
    [Table("NotificationUserType")]
    public partial class NotificationUserType
    {
        [Key]
        [DatabaseGeneratedAttribute(DatabaseGeneratedOption.None)]
        public int NotificationUserTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
