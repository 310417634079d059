namespace ERPWeb.Areas.Recruitment
{
    /// <summary>
    /// Privilege ids of the recruitment screens that check them by name (after the CV bank's 5159-5168).
    /// </summary>
    public enum eERPSecurityPrivilege
    {
        PRI_Recruitment_InterviewSchedule_View = 5169,
        PRI_Recruitment_InterviewSchedule_Save = 5170
    }
}
