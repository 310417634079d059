/*
 * A department offered as a selectable list item: string code, display name and selection flag.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class DepartmentViewModel
    {
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public bool IsSelected { get; set; }
    }
}
