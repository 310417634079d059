using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// The social care part of a master request: the booking period and the cost the approver sets.
    /// </summary>
    public class SocialCareRequestModel
    {
        public DateTime? StartBookingDate { get; set; }
        public DateTime? EndBookingDate { get; set; }
        public double? Cost { get; set; }
    }
}
