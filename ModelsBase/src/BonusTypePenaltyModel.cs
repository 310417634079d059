namespace Models.Base
{
    /// <summary>
    /// How a penalty category affects a bonus type: whether it prevents the bonus, and after how
    /// many months the bonus is allowed again. IsSelected marks the categories set for the type.
    /// </summary>
    public class BonusTypePenaltyModel
    {
        public int? BonusTypePenaltyCode { get; set; }

        public int BonusTypeCode { get; set; }

        public int PenaltyCategoryCode { get; set; }

        public string PenaltyCategoryName { get; set; }

        public bool PreventFromBonus { get; set; }

        public int? BonusAfterMonthsCount { get; set; }

        public bool IsSelected { get; set; }
    }
}
