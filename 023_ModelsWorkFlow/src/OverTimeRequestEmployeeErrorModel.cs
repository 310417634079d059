using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OverTimeRequestEmployeeErrorModel
    {
        public int EmployeeId { get; set; }
        public string ErrorMsg { get; set; }
        public DateTime? RequestDate { get; set; }
        public int MinutesCount { get; set; }
    }
}
