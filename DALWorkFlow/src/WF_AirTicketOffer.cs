/*
 * Describes one offer made against an air ticket request. It gives the airline company, adult,
 * child and infant prices, going and return date windows in Gregorian and Hijri form, remarks and
 * any attached files. Two flags mark the offer as recommended or selected.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_AirTicketOffer
    {
        /// <summary>
        /// Code of the airline company, paired with the AirlinesCompany navigation property below.
        /// </summary>
        public int AirlinesCompanyCode { get; set; }
        public WF_AirTicketOffer()
        {
            // The file collection starts empty, so attachments can be added to a new offer without
            // a null check.
            this.WF_AirTicketOfferFile = new HashSet<WF_AirTicketOfferFile>();
        }

        public int AirTicketOfferCode { get; set; }
        /// <summary>
        /// Code of the request this offer answers; it matches AirTicketRequestCode on
        /// WF_AirTicketRequest, whose WF_AirTicketOffer collection lists the offers.
        /// </summary>
        public int AirTicketRequestCode { get; set; }
        public virtual AirlinesCompany AirlinesCompany { get; set; }
        public bool IsRecommended { get; set; }
        public bool IsSelected { get; set; }
        public virtual ICollection<WF_AirTicketOfferFile> WF_AirTicketOfferFile { get; set; }
        public virtual WF_AirTicketRequest WF_AirTicketRequest { get; set; }
        public decimal AdultPrice { get; set; }
        public Nullable<System.DateTime> BackFromDate { get; set; }
        public string BackFromDateHijri { get; set; }
        public Nullable<System.DateTime> BackToDate { get; set; }
        public string BackToDateHijri { get; set; }
        public decimal ChildPrice { get; set; }
        public Nullable<System.DateTime> GoingFromDate { get; set; }
        public string GoingFromDateHijri { get; set; }
        public Nullable<System.DateTime> GoingToDate { get; set; }
        public string GoingToDateHijri { get; set; }
        public decimal InfantPrice { get; set; }
        public string Remarks { get; set; }
    }
}
