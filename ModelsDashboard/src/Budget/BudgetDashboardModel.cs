namespace Models.Dashboard.Budget
{
    /// <summary>
    /// Planned and actual amounts of a budget item in a month.
    /// </summary>
    public class BudgetDashboardModel
    {
        public int Year { get; set; }
        public int Month { get; set; }
        public int BudgetItemCode { get; set; }
        public string ElementAR { get; set; }
        public string ElementEN { get; set; }
        public string CategoryNameAR { get; set; }
        public string CategoryNameEN { get; set; }
        public decimal PlannedAmount { get; set; }
        public decimal ActualAMount { get; set; }
    }
}
