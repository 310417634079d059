using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class JobTypeModel
    {
        public string Arabic_Name { get; set; } //#guess
        public int JobTypeCode { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
