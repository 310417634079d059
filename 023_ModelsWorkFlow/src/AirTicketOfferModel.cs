using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketOfferModel
    {
        public int AirTicketOfferCode { get; set; }
        public bool IsRecommended { get; set; }
        public bool IsSelected { get; set; }
        public byte MainType { get; set; }
        public decimal AdultPrice { get; set; } //#guess
        public int AirlinesCompanyCode { get; set; } //#guess
        public string AirlinesCompanyName { get; set; } //#guess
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
        public List<AirTicketOfferFileModel> WfAirTicketOfferFiles { get; set; } //#guess?collection
    }
}
