/*
 * Holds one employee entry: codes, a replacement section code, names in Arabic_Name, EmployeeName
 * and Name forms, and an IsSelected flag.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ReplacementEmployeeModel
    {
        public int EmployeeCode { get; set; }
        public bool IsSelected { get; set; }
        public string ReplacementSectionCode { get; set; }
        public string Arabic_Name { get; set; }
        public string EmployeeName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Nullable, so null is distinct from 0.
        /// </summary>
        public int? ReplacementEmployeeCode { get; set; }
    }
}
