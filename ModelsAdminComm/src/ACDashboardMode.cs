namespace Models.AdminComm
{
    /// <summary>
    /// The mode a feature action hands back to the page (acMode of its JSON answer): AC2018 when the
    /// branch runs ACModeEnum.AC2018, NewAC otherwise.
    /// </summary>
    public enum ACDashboardMode
    {
        AC2018 = 1, // value not given by the first commit
        NewAC = 2 // value not given by the first commit
    }
}
