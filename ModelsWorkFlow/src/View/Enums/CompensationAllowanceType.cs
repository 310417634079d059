namespace Models.WorkFlow.View.Enums
{
    /// <summary>
    /// The AllowanceType of a compensation allowance type as its screen checks it.
    /// </summary>
    public enum CompensationAllowanceType
    {
        Allowance = 1, // value not given by the first commit
        Dedaction = 2 // value not given by the first commit
    }
}
