using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class FinancialPaymentTypeModel
    {
        public int? FinancialPaymentTypeCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        /// <summary>
        /// What the payment type belongs to; 2 is the one that takes its own track (TrackId).
        /// </summary>
        public int RelatedTo { get; set; }
        public int? TrackId { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}
