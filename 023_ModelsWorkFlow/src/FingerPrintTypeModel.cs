using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FingerPrintTypeModel
    {
        public int FingerPrintTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int RequestMaxNumberInMonth { get; set; }
    }
}
