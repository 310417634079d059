/*
 * Lookup of overtime event types by EventTypeCode, with Arabic_Name and Name text.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_OvertimeEventType
    {
        public int EventTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
