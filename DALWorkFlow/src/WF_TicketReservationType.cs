/*
 * Ticket reservation type look-up with an Arabic_Name and a Name for each code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_TicketReservationType
    {
        public int TicketReservationTypeCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
