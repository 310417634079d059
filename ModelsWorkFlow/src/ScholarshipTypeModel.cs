/*
 * Holds one scholarship type: a nullable code with its English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class ScholarshipTypeModel
    {
        public int? ScholarshipTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
