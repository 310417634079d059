/*
 * A health insurance type with a nullable code and English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.Personal
{
    public class HealthInsuranceTypeModel
    {
        public int? HealthInsuranceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
