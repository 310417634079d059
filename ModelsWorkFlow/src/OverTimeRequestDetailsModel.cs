using System;

namespace Models.WorkFlow
{
    /// <summary>
    /// One day of an overtime request that spans several days.
    /// </summary>
    public class OverTimeRequestDetailsModel
    {
        public long OverTimeRequestId { get; set; }
        public DateTime RequestDetailDate { get; set; }
    }
}
