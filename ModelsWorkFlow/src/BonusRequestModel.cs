/*
 * Holds a bonus amount for a month and year under a master request; month and year are plain ints
 * with no range check.
 */
using System;
using System.Collections.Generic;

namespace Models.WorkFlow
{
    public class BonusRequestModel
    {
        public decimal BonusAmount { get; set; }
        public int BonusMonth { get; set; }
        public int? BonusTypeCode { get; set; }
        public string BonusTypeName { get; set; }
        public int BonusYear { get; set; }
        public int MasterRequestCode { get; set; }
        public bool IsFromAppraisal { get; set; }
    }
}
