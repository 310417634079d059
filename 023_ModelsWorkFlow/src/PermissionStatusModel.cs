using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PermissionStatusModel
    {
        public string Arabic_Name { get; set; } //#guess
        public string ComeLateOrOutEarly { get; set; } //#guess
        public string Name { get; set; } //#guess
    }
}
