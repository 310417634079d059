/*
 * Holds one maintenance type: an int code with an Arabic name and a second name.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class MaintenanceTypeModel
    {
        public int MaintenanceTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
