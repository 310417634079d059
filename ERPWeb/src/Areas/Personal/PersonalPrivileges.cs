namespace ERPWeb.Areas.Personal
{
    /// <summary>
    /// Privilege ids of the employee group, delegation, required document and dashboard screens (from 42501).
    /// </summary>
    public enum PersonalPrivileges
    {
        EmployeeGroup = 42501,
        AddEmployeeGroup = 42502,
        EditEmployeeGroup = 42503,
        DeleteEmployeeGroup = 42504,
        SaveEmployeesGroup = 42505,
        DelegationView = 42506,
        DelegationAdd = 42507,
        DelegationEdit = 42508,
        DelegationSave = 42509,
        DelegationDelete = 42510,
        RequiredDocumentPermanent = 42511,
        EmployeeDistribution = 42512,
        EmployeeStatus = 42513
    }
}
