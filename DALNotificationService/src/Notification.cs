/*
 * Maps the Notification table. Each row is one notification of a type code, with an optional
 * entity code, subject, body, link, creator and creation time.
 */
namespace DAL.NotificationService
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// An in-application notification (its readers are in NotificationUser).
    /// </summary>
    [Table("Notification")]
    public partial class Notification
    {
        /// <summary>
        /// No DatabaseGenerated(None) here, so Entity Framework treats this key as generated by the
        /// database.
        /// </summary>
        [Key]
        public int NotificationCode { get; set; }
        /// <summary>
        /// A plain code: no navigation links it to a template type in this class.
        /// </summary>
        public int NotificationTypeCode { get; set; }
        /// <summary>
        /// Optional: a notification need not point at a record.
        /// </summary>
        public int? EntityCode { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string NotificationUrl { get; set; }
    }
}
