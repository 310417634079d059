namespace DAL.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// The record that the terms and conditions were mailed to a user who accepted them.
    /// </summary>
    public partial class UsersTermsAndCondition
    {
        [Key]
        public int UsersTermsAndConditionCode { get; set; }
        public int TermsAndConditionId { get; set; }
        public int UserCode { get; set; }
        public string FromEmeil { get; set; }
        public string ToEmeil { get; set; }
        public Nullable<DateTime> SendDate { get; set; }
    }
}
