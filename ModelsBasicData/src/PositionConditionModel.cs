namespace Models.BasicData
{
    /// <summary>
    /// A condition required of a position.
    /// </summary>
    public class PositionConditionModel
    {
        public string PositionCode { get; set; }

        public int? ConditionCode { get; set; }

        public int? ConditionCategoryCode { get; set; }

        public string ConditionName { get; set; }

        public bool IsMandatory { get; set; }
    }
}
