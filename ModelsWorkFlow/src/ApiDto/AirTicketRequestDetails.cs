/*
 * Bundles an air ticket request with its consumed ticket, employee and request type, each a
 * separate object that can be null on its own.
 */
using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    public class AirTicketRequestDetails
    {
        public SaveAirTicketModel ConsumedAirTicket { get; set; }
        public AirTicketRequestModel AirTicketRequestNavigation { get; set; }
        public EmployeeModel EmployeeInfo { get; set; }
        public RequestTypeModel RequestTypeCodeNavigation { get; set; }
    }
}
