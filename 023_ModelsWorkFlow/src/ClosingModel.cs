using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ClosingModel
    {
        public DateTime CloseDate { get; set; }
        public byte Period { get; set; }
        public int PYear { get; set; }
        public int StartPeriodTransaction { get; set; }
    }
}
