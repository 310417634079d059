using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirlinesCompanyModel
    {
        public int AirlinesCompanyCode { get; set; } //#guess
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
