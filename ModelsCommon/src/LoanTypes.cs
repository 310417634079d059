namespace Models.Common
{
    /// <summary>
    /// Loan type codes the screens treat specially.
    /// </summary>
    public enum LoanTypes
    {
        TwoMonthSalary = 1 // value not given by the first commit
    }
}
