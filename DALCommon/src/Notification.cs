/*
 * The notification itself, with its title and the user code that raised it. NotificationUser rows
 * point at it by NotificationCode, one per receiver.
 */
namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A notification raised by a user.
    /// </summary>
    public partial class Notification
    {
        [Key]
        public int NotificationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public string Title { get; set; }
    }
}
