/*
 * Holds a name in Arabic_Name and Name forms, plus a ComeLateOrOutEarly text value.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class PermissionStatusModel
    {
        public string Arabic_Name { get; set; }
        public string ComeLateOrOutEarly { get; set; }
        public string Name { get; set; }
    }
}
