using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerPrintTypeModel
    {
        public int FingerPrintTypeCode { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int RequestMaxNumberInMonth { get; set; } //#guess
    }
}
