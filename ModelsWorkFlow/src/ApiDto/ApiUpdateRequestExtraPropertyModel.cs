using System;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// Values of the request itself that a signature step updates while it signs (vehicle cost, cost centre,
    /// renewed contract, finger-area placement, new job section).
    /// </summary>
    public class ApiUpdateRequestExtraPropertyModel
    {
        public double? VehicleRequestVehicleCost { get; set; }
        public float? SocialCareRequestCost { get; set; }
        public string TransferRequestCostCenter { get; set; }
        public byte? RenewContractRequestRenewContractCode { get; set; }
        public DateTime? RenewContractRequestRenewContractFromDate { get; set; }
        public DateTime? RenewContractRequestRenewContractToDate { get; set; }
        public int ProjectCode { get; set; }
        public string UnitCode { get; set; }
        public string PositionTaskCode { get; set; }
        public bool AddEmployeeToFingerArea { get; set; }
        public string NewJobRequestSectionCode { get; set; }
        public ApiUpdateHealthCertificateRequestPropertyModel UpdateHealthCertificateRequestProperty { get; set; }
        public ApiUpdateMonthlyEffectReqPropertyModel UpdateMonthlyEffectReqProperty { get; set; }
        public System.Collections.Generic.List<ApiUpdateTimeSheetRequestDetailReqPropertyModel> TimeSheetRequestDetailReqProperty { get; set; }
    }
}
