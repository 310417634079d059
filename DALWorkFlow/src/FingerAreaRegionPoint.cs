namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class FingerAreaRegionPoint
    {
        public int FingerAreaRegionCode { get; set; }
    }
}
