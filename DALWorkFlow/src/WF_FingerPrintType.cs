namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FingerPrintType
    {
        public int FingerPrintTypeCode { get; set; }
        public string Arabic_Name { get; set; } //#guess
        public string Name { get; set; } //#guess
        public int RequestMaxNumberInMonth { get; set; } //#guess
    }
}
