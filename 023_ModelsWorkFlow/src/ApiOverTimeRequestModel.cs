using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ApiOverTimeRequestModel
    {
        public long OverTimeRequestId { get; set; }
    }
}
