namespace Models.Base
{
    /// <summary>
    /// The modules a system reboot clears, by their code in the AppModules table (as SystemModules).
    /// </summary>
    public enum AppModuleEnum
    {
        Workflow = SystemModules.WorkFlow,
        Recruitment = SystemModules.Recruitment,
        Appraisal = SystemModules.Appraisal,
        AdministrativeCommunication = 20, // value not given by the first commit
        Inventory = 21, // value not given by the first commit
        Dashboard = 22 // value not given by the first commit
    }
}
