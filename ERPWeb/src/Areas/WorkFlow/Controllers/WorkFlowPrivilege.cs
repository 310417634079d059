namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check WorkFlowPrivilege (from 41291).
    /// </summary>
    public enum WorkFlowPrivilege
    {
        WFVehicles = 41291,
        WFAddRequestVehicle = 41292,
        WFEditMyRequestVehicle = 41293,
        WFSaveRequestVehicle = 41294,
        WFDeleteMyRequestVehicle = 41295,
        WFCancelMyRequestVehicle = 41296,
        WFVehicleSignature = 41297,
        WFVehicleSignatureApproveRefuse = 41298,
        WFVehicleSignatureReturn = 41299,
    }
}
