/*
 * Holds a search filter: the chosen sections as strings and one employee code.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CustomReplacementEmployeeSearchModel
    {
        public List<string> SelectedSections { get; set; }
        public int EmployeeCode { get; set; }
    }
}
