/*
 * Holds a nullable local amount and two strings with Ar and En suffixes beside it, and implements
 * IAuditModel.
 */
using System;
using System.Collections.Generic;

namespace Models.Common
{
    public class SalaryDetailModel : global::Models.Base.IAuditModel
    {
        public decimal? LocalAmount { get; set; }
        public string LocalAmountNumberingAr { get; set; }
        public string LocalAmountNumberingEn { get; set; }
    }
}
