/*
 * Holds one air-ticket condition: its code with an English and an Arabic name.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class AirTicketCondition
    {
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int AirTicketConditionCode { get; set; }
    }
}
