namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class TimePermissionsKind
    {
        public string Arabic_Name { get; set; } //#guess
        public string ComeLateOrOutEarly { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
