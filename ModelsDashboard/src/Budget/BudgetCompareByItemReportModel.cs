namespace Models.Dashboard.Budget
{
    /// <summary>
    /// A budget item compared over up to three months: planned, actual and their difference per month, and the active employees of each month (first row only).
    /// </summary>
    public class BudgetCompareByItemReportModel
    {
        public string CategoryNameAR { get; set; }
        public string CategoryNameEN { get; set; }
        public string ElementAR { get; set; }
        public string ElementEN { get; set; }
        public string Month1 { get; set; }
        public decimal PlannedAmount1 { get; set; }
        public decimal ActualAMount1 { get; set; }
        public decimal Diff1 { get; set; }
        public int EmployeeCount1 { get; set; }
        public string Month2 { get; set; }
        public decimal PlannedAmount2 { get; set; }
        public decimal ActualAMount2 { get; set; }
        public decimal Diff2 { get; set; }
        public int EmployeeCount2 { get; set; }
        public string Month3 { get; set; }
        public decimal PlannedAmount3 { get; set; }
        public decimal ActualAMount3 { get; set; }
        public decimal Diff3 { get; set; }
        public int EmployeeCount3 { get; set; }
    }
}
