using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class EmployeeUpdateModel
    {
        public int EmployeeCode { get; set; }
    }
}
