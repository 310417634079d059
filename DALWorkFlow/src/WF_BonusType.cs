/*
 * Defines a bonus type with its display names, a flag tying it to appraisal, and the penalty rules
 * that apply to it.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_BonusType
    {
        public WF_BonusType()
        {
            // Penalty rules start as an empty set.
            this.WF_BonusTypePenalty = new HashSet<WF_BonusTypePenalty>();
        }

        public string Arabic_Name { get; set; }
        public int BonusTypeCode { get; set; }
        public string Name { get; set; }
        public bool RelatedToAppraisal { get; set; }
        public virtual ICollection<WF_BonusTypePenalty> WF_BonusTypePenalty { get; set; }
    }
}
