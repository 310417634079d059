namespace Models.WorkFlow.View.Enums
{
    /// <summary>
    /// The factor type (WF_FactorType) a compensation formula is taken from.
    /// </summary>
    public enum FormulaFactorType
    {
        TheApplicant = 1 // value not given by the first commit
    }
}
