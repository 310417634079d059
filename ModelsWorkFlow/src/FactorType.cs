namespace Models.WorkFlow
{
    /// <summary>
    /// The unit a compensation factor is given in (FactorTypeCode, WF_FactorType); any other code is a fixed amount.
    /// </summary>
    public enum FactorType
    {
        Hour = 1, // value not given by the first commit
        Minute = 2, // value not given by the first commit
        Day = 3 // value not given by the first commit
    }
}
