namespace Models.Common
{
    /// <summary>
    /// The RepeatLoan setting of a loan type: Disable allows no second loan of the type.
    /// </summary>
    public enum LoanRepeatTypes
    {
        Disable = 0 // value not given by the first commit
    }
}
