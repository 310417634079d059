/*
 * Holds one air ticket condition entry: a required code with English and Arabic names.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketConditionModel
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int AirTicketConditionCode { get; set; }
    }
}
