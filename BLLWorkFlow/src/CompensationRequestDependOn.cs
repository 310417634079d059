namespace BLL.WorkFlow
{
    /// <summary>
    /// What a compensation request for a day of rest takes its worked time from (DependOn), as
    /// CommonHelper.GetCompensationReqForADayOfRestDependOn lists them.
    /// </summary>
    public enum CompensationRequestDependOn
    {
        Attendance = 0,
        MissionPermissionTransaction = 1
    }
}
