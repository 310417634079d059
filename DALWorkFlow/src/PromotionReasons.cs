/*
 * Lists a promotion reason by code and names, with an IsFromAppraisal flag.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class PromotionReasons
    {
        public int PromotionReasonCode { get; set; }
        public string Arabic_Name { get; set; }
        public string Name { get; set; }
        public bool IsFromAppraisal { get; set; }
    }
}
