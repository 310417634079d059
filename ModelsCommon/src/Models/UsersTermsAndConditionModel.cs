/*
 * Records that terms and conditions were sent to a user: the sender and receiver addresses, the
 * send date and the terms id.
 */
using System;
using System.Collections.Generic;

namespace Models.Common.Models
{
    public class UsersTermsAndConditionModel
    {
        public string FromEmeil { get; set; }
        public DateTime SendDate { get; set; }
        public int TermsAndConditionId { get; set; }
        public string ToEmeil { get; set; }
        public int UserCode { get; set; }
    }
}
