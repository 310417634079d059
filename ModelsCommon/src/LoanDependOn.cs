namespace Models.Common
{
    /// <summary>
    /// The salary a loan type measures a loan against (LoanDependOnCode); any other code: the listed salary items.
    /// </summary>
    public enum LoanDependOn
    {
        TotalSalary = 1, // value not given by the first commit
        Net = 2 // value not given by the first commit
    }
}
