namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketOffer
    {
        public int AirTicketOfferCode { get; set; }
        public int AirTicketRequestCode { get; set; }
        public virtual AirlinesCompany AirlinesCompany { get; set; } //#guess?object
        public bool IsRecommended { get; set; }
        public bool IsSelected { get; set; }
        public virtual ICollection<WF_AirTicketOfferFile> WF_AirTicketOfferFile { get; set; }
        public virtual WF_AirTicketRequest WF_AirTicketRequest { get; set; } //#guess?object
        public decimal AdultPrice { get; set; } //#guess
        public DateTime? BackFromDate { get; set; } //#guess
        public string BackFromDateHijri { get; set; } //#guess
        public DateTime? BackToDate { get; set; } //#guess
        public string BackToDateHijri { get; set; } //#guess
        public decimal ChildPrice { get; set; } //#guess
        public DateTime? GoingFromDate { get; set; } //#guess
        public string GoingFromDateHijri { get; set; } //#guess
        public DateTime? GoingToDate { get; set; } //#guess
        public string GoingToDateHijri { get; set; } //#guess
        public decimal InfantPrice { get; set; } //#guess
        public string Remarks { get; set; } //#guess
    }
}
