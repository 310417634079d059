/*
 * Records one file attached to an air ticket offer, kept by its path together with the offer's
 * code.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketOfferFile
    {
        public int AirTicketOfferFileId { get; set; }
        public int AirTicketOfferCode { get; set; }
        public string FilePath { get; set; }
    }
}
