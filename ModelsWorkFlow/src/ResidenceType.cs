namespace Models.WorkFlow
{
    /// <summary>
    /// The residence types (WF_ResidenceTypes) the residence request screen checks.
    /// </summary>
    public enum ResidenceType
    {
        RenewResidence = 2 // value not given by the first commit
    }
}
