using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CustomReplacementEmployeeSearchModel
    {
        public string SelectedSections { get; set; }
        public int EmployeeCode { get; set; }
    }
}
