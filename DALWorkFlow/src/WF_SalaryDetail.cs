/*
 * A salary line for a new-hire request, holding a nullable LocalAmount plus the text fields
 * LocalAmountNumberingAr and LocalAmountNumberingEn.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_SalaryDetail
    {
        public int SalaryDetailId { get; set; }
        public int NewHireRequestCode { get; set; }
        public Nullable<decimal> LocalAmount { get; set; }
        public string LocalAmountNumberingAr { get; set; }
        public string LocalAmountNumberingEn { get; set; }
    }
}
