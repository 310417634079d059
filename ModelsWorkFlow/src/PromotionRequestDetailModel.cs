using Models.Base;

namespace Models.WorkFlow
{
    /// <summary>
    /// One salary band of a promotion request: its amount before and after the promotion.
    /// </summary>
    public class PromotionRequestDetailModel : IAuditModel
    {
        public int PromotionRequestCode { get; set; }
        public byte BandCode { get; set; }
        public decimal OldAmount { get; set; }
        public decimal NewAmount { get; set; }
    }
}
