namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_BonusesRequest
    {
        public int BonusTypeCode { get; set; }
        public virtual WF_BonusType WF_BonusType { get; set; } //#guess?object
        public decimal BonusAmount { get; set; } //#guess
        public int BonusMonth { get; set; } //#guess
        public int BonusYear { get; set; } //#guess
    }
}
