namespace Models.Base
{
    /// <summary>
    /// A position condition of a condition category; a ConditionCode marks an existing record.
    /// </summary>
    public class ConditionModel : IAuditModel
    {
        public int? ConditionCode { get; set; }

        public int? ConditionCategoryCode { get; set; }

        public string Name { get; set; }

        public string Arabic_Name { get; set; }

        public CreateModifyModel Audit { get; set; }
    }
}
