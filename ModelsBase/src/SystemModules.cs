namespace Models.Base
{
    /// <summary>
    /// The licensed modules of the product, by their code in the branch's AppModules table
    /// (AppModuleCode). AppSettings.ModulesLicenses keeps, for each, whether it is licensed.
    /// </summary>
    public enum SystemModules
    {
        WorkFlow = 1,
        Attendance = 2,
        Payroll = 3,
        NotificationService = 4,
        SelfService = 5,
        RECRUIT = 6,
        Recruitment = 7,
        RecruitCv = 8,
        RecruitmentClient = 9,
        OnlineRec = 10,
        AbpPortal = 11,
        Appraisal = 12,
        Integration = 13,
        Assets = 14,
        Personnel = 15,
        ConsolidatedDashboard = 16,
        Sales = 17,
        Recurring_Billing = 18,
        Archive = 19
    }
}
