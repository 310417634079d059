/*
 * Holds a health insurance type: its integer code with English and Arabic names.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class HealthInsuranceType
    {
        public string Arabic_Name { get; set; }
        public int HealthInsuranceTypeCode { get; set; }
        public string Name { get; set; }
    }
}
