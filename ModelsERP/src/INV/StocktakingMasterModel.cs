/*
 * A stock-taking header with a nullable StocktakingMasterCode and StocktakingDate, plus Audit
 * data.
 */
using System;
using System.Collections.Generic;

namespace Models.ERP.INV
{
    public class StocktakingMasterModel
    {
        public int? StocktakingMasterCode { get; set; }
        public DateTime? StocktakingDate { get; set; }
        public global::Models.Base.CreateModifyModel Audit { get; set; }
    }
}
