using Models.Base;
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class CompensationRequestForADayOfRestModel : IAuditModel
    {
        public string AllowanceTypeName { get; set; }
        public string CompensationType { get; set; }
        public string Factor { get; set; }
        public int FactorTypeCode { get; set; }
        public string FactorTypeName { get; set; }
    }
}
