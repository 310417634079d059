namespace DAL.WorkFlow
{
    /// <summary>
    /// Values of the WFResignationAddDisclaimerRequest setting.
    /// </summary>
    public enum ConfigureWFResignationAddDisclaimerRequest
    {
        Hidden = 0
    }
}
