namespace Models.Base
{
    /// <summary>
    /// The modules of the system menu and the reports, by their code in the AppModules table (as
    /// SystemModules where the module is the same).
    /// </summary>
    public enum AppModules
    {
        Attendance = SystemModules.Attendance,
        Recruitment = SystemModules.Recruitment,
        Appraisal = SystemModules.Appraisal,
        Personal = 30, // value not given by the first commit
        Assessment = 31, // value not given by the first commit
        SelfServices = 32, // value not given by the first commit
        AccountServices = 33, // value not given by the first commit
        Budget = 34, // value not given by the first commit
        BudgetEvaluate = 35, // value not given by the first commit
        CompenstionAndBenefit = 36, // value not given by the first commit
        Dashboard = 37, // value not given by the first commit
        DhrRequestApp = 38, // value not given by the first commit
        ERP = 39, // value not given by the first commit
        EvaluationAndAppraisal = 40, // value not given by the first commit
        GeneralLedger = 41, // value not given by the first commit
        HRDevelopment = 42, // value not given by the first commit
        HRIntegration = 43, // value not given by the first commit
        Library = 44, // value not given by the first commit
        OrganizationStructure = 45, // value not given by the first commit
        OrganizationalDevelopment = 46, // value not given by the first commit
        PayrollManagementSystem = 47, // value not given by the first commit
        RecruitmentAndSelection = 48, // value not given by the first commit
        Training = 49, // value not given by the first commit
        WFAcademic = 50 // value not given by the first commit
    }
}
