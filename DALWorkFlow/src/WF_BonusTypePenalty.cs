/*
 * Links a bonus type to a penalty category, saying whether that penalty blocks the bonus, with an
 * optional month count that is null when none is set.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_BonusTypePenalty
    {
        public int BonusTypeCode { get; set; }
        public Nullable<int> BonusAfterMonthsCount { get; set; }
        public int BonusTypePenaltyCode { get; set; }
        public int PenaltyCategoryCode { get; set; }
        public bool PreventFromBonus { get; set; }
        public virtual PenaltyCategory PenaltyCategory { get; set; }
    }
}
