using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DepartmentViewModel
    {
        public int DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public bool IsSelected { get; set; }
    }
}
