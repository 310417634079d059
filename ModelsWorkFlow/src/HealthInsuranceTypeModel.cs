/*
 * Names a health insurance type by its code, Name and Arabic_Name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class HealthInsuranceTypeModel
    {
        public string Arabic_Name { get; set; }
        public int HealthInsuranceTypeCode { get; set; }
        public string Name { get; set; }
    }
}
