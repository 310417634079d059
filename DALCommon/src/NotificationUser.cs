namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// A notification as one receiving user sees it.
    /// </summary>
    public partial class NotificationUser
    {
        [Key]
        public int NotificationUserCode { get; set; }
        public int SecurityUserCode { get; set; }
        public int NotificationCode { get; set; }
        public bool IsRead { get; set; }
    }
}
