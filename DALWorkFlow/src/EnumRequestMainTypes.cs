namespace DAL.WorkFlow
{
    /// <summary>
    /// The MainType of a loan request: an allowance cancels the loan named by CancelRequestNumber.
    /// </summary>
    public enum EnumRequestMainTypes
    {
        Allowance = 1
    }
}
