namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketOfferFile
    {
        public int AirTicketOfferCode { get; set; } //#guess
        public string FilePath { get; set; } //#guess
    }
}
