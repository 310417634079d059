namespace DAL.WorkFlow
{
    /// <summary>
    /// Values of the WFResignationAddDisclaimerRequest setting.
    /// </summary>
    public enum ConfigureWFResignationAddDisclaimerRequest
    {
        Hidden = 101 // the value ResignationRequestApiController compares with
    }
}
