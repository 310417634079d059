/*
 * Describes one priced offer for an air ticket request, found through AirTicketRequestCode. It
 * gives the airline company, separate adult, child and infant prices, and going and return date
 * ranges. Each date range is held both as a nullable DateTime and as a Hijri string.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class AirTicketOfferModel
    {
        /// <summary>
        /// The offer's own code is nullable here, while AirTicketOfferFileModel holds it as a plain
        /// int.
        /// </summary>
        public int? AirTicketOfferCode { get; set; }
        public int AirTicketRequestCode { get; set; }
        public int? OfferGoingAirlineCode { get; set; }
        public int AirTicketConditionCode { get; set; }
        /// <summary>
        /// IsRecommended and IsSelected are independent flags, and nothing here stops both, or
        /// several offers, from being set.
        /// </summary>
        public bool IsRecommended { get; set; }
        public bool IsSelected { get; set; }
        public byte MainType { get; set; }
        public decimal AdultPrice { get; set; }
        public int AirlinesCompanyCode { get; set; }
        public string AirlinesCompanyName { get; set; }
        public DateTime? BackFromDate { get; set; }
        public string BackFromDateHijri { get; set; }
        public DateTime? BackToDate { get; set; }
        public string BackToDateHijri { get; set; }
        public decimal ChildPrice { get; set; }
        public DateTime? GoingFromDate { get; set; }
        public string GoingFromDateHijri { get; set; }
        public DateTime? GoingToDate { get; set; }
        public string GoingToDateHijri { get; set; }
        public decimal InfantPrice { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// Attached files of the offer; this is null unless a caller assigns a list.
        /// </summary>
        public List<AirTicketOfferFileModel> WfAirTicketOfferFiles { get; set; }
    }
}
