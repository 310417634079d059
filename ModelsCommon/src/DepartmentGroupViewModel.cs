/*
 * A department group offered as a selectable choice: integer code, display name and selection
 * flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DepartmentGroupViewModel
    {
        public int DepartmentGroupCode { get; set; }
        public string DepartmentGroupName { get; set; }
        public bool IsSelected { get; set; }
    }
}
