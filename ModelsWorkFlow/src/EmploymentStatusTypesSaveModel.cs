/*
 * Carries an employment status type to save: its nullable code, its Name and its Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class EmploymentStatusTypesSaveModel
    {
        public int? EmploymentStatusTypesCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
