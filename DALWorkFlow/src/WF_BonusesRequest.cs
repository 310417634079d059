/*
 * Holds the bonus details of a request identified by its master request code: the bonus type, the
 * amount, and the month and year it refers to.
 */
namespace DAL.WorkFlow
{
    using System;
    using System.Collections.Generic;

    public partial class WF_BonusesRequest
    {
        public int MasterRequestCode { get; set; }
        public int BonusTypeCode { get; set; }
        public virtual WF_BonusType WF_BonusType { get; set; }
        public decimal BonusAmount { get; set; }
        public int BonusMonth { get; set; }
        public int BonusYear { get; set; }
    }
}
