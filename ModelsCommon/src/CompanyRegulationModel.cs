using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class CompanyRegulationModel
    {
        public int? CompanyRegulationCode { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string FilePath { get; set; }
    }
}
