namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the residency fee type screens (from 41521).
    /// </summary>
    public enum eSecurityPrivileges
    {
        PRMTypeResidencyFees = 41521,
        PRMTypeResidencyFees_Edit = 41522,
    }
}
