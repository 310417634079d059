namespace Models.WorkFlow
{
    /// <summary>
    /// The monthly effect values an approver may change on the detail form before signing.
    /// </summary>
    public class MonthlyEffectsHistoryModel
    {
        public double Amount { get; set; }
        public string CostCenter { get; set; }
        public int? ClosingNumber { get; set; }
        public int? Period { get; set; }
        public int? PYEAR { get; set; }
    }
}
