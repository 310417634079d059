/*
 * Lookup entry for a financial payment type, with a flag for whether it has a different track and
 * an integer RelatedTo value.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_FinancialPaymentType
    {
        public int FinancialPaymentTypeCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public int RelatedTo { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
    }
}
