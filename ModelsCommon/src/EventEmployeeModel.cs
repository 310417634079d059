using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EventEmployeeModel
    {
        public int EmployeeCode { get; set; }

    }
}
