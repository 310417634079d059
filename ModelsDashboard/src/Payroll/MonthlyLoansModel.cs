namespace Models.Dashboard.Payroll
{
    /// <summary>
    /// Installments of one loan of an employee deducted in the searched year or month.
    /// </summary>
    public class MonthlyLoansModel
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double Amount { get; set; }
        public bool Closed { get; set; }
        public double Total { get; set; }
        public double NotPaid { get; set; }
    }
}
