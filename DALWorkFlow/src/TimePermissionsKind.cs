/*
 * Lists a time permission kind by code and names, with ComeLateOrOutEarly held as a string.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class TimePermissionsKind
    {
        public int TimePermissionsKindCode { get; set; }
        public string Arabic_Name { get; set; }
        public string ComeLateOrOutEarly { get; set; }
        public string Name { get; set; }
    }
}
