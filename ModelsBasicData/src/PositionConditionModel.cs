namespace Models.BasicData
{
    /// <summary>
    /// A condition required of a position.
    /// </summary>
    public class PositionConditionModel
    {
        public int? PositionCode { get; set; }

        public int? ConditionCode { get; set; }

        public int? ConditionCategoryCode { get; set; }
    }
}
