namespace Models.Budget
{
    /// <summary>
    /// Filter of the employee rows of a budget item that is edited by hand.
    /// </summary>
    public class SearchManualEditBudgetItem
    {
        public int? BudgetItemCode { get; set; }
        public int? SrchSection { get; set; }
        public int? SrchPositionCode { get; set; }
        public int? SrchEmployeeId { get; set; }
        public int? SrchEndEffectMonth { get; set; }
        public int? SrchEndEffectYear { get; set; }
        public decimal? SrchOldAmount { get; set; }
        public int? SrchMonth { get; set; }
    }
}
