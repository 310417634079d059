using System;
using System.Collections.Generic;
using Models.Personal;

namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The vacation request a signer opens: the request and its employee, the employee's balances before and
    /// after it, the signer's step, what the vacation asks for besides (salary advance, air ticket, visa,
    /// disclaimer) and whether a comment is needed on refusal or approval.
    /// </summary>
    public class PrepareVacationRequestSignatureModel
    {
        public ApiCombinedVacationsRequestModel CombinedVacationRequest { get; set; }
        public EmployeeModel EmployeeInfo { get; set; }
        public bool IsReplacementEmployee { get; set; }
        public string ReplacementEmployeeName { get; set; }
        public int StepNumber { get; set; }
        public bool AddTrackDisclaimer { get; set; }
        public double? Annual { get; set; }
        public double? DayOff { get; set; }
        public double? Holiday { get; set; }
        public double? OtherBalance { get; set; }
        public double? VacationConsumption { get; set; }
        public double? AnnualAfter { get; set; }
        public double? DayOffAfter { get; set; }
        public double? HolidayAfter { get; set; }
        public double? OtherBalanceAfter { get; set; }
        public List<VacationTypeModel> VacationTypes { get; set; }
        public List<MissionPlaceModel> MissionPlaces { get; set; }
        public bool IsVacCollectCodeValid { get; set; }
        public bool SalaryAdvanceRequired { get; set; }
        public bool AirTicketRequired { get; set; }
        public bool VisaRequired { get; set; }
        public bool IsHaveDisclaimer { get; set; }
        public bool VacationShowAirTicketRequired { get; set; }
        public bool VacationShowSalaryAdvanceRequired { get; set; }
        public bool VacationShowVisaRequired { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
    }
}
