namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check HR (from 41381).
    /// </summary>
    public enum HR
    {
        ClientVacationsRequestSignatures = 41381,
        ApproveClientVacationsRequest = 41382,
        RejecteClientVacationRequest = 41383,
    }
}
