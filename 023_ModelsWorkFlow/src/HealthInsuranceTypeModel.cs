using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class HealthInsuranceTypeModel
    {
        public string Arabic_Name { get; set; } //#guess
        public int HealthInsuranceTypeCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
