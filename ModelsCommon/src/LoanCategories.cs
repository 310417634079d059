namespace Models.Common
{
    /// <summary>
    /// The LoanCategoryCode of a loan type: paid back monthly, a yearly loan, or one salary paid at once.
    /// </summary>
    public enum LoanCategories : byte
    {
        Installment = 1, // value not given by the first commit
        Annuale = 2, // value not given by the first commit
        OneTimeSalary = 3 // value not given by the first commit
    }
}
