/*
 * Holds one event type: a nullable EventTypeCode and its two names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class OvertimeEventTypeModel
    {
        public int? EventTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
