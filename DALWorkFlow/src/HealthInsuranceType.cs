namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class HealthInsuranceType
    {
        public string Arabic_Name { get; set; } //#guess
        public int HealthInsuranceTypeCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
