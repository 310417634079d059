using System;

namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// A closed salary month (the Closing table): its year and period, when it was closed, and whether
    /// the salary-approval notification went out for it.
    /// </summary>
    public class Closing
    {
        public short PYear { get; set; }
        public byte period { get; set; }
        public DateTime? CloseDate { get; set; }
        public bool NotifIsSent { get; set; }
    }
}
