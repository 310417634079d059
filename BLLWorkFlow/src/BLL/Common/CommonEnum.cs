namespace BLL.Common
{
    /// <summary>
    /// Code lists the workflow repositories compare with the stored columns and switch on.
    /// </summary>
    public class CommonEnum
    {
        /// <summary>
        /// State of a request or a signature, as stored in DepartmentApproval and Approved.
        /// </summary>
        public enum Approved
        {
            Pending = 0,
            Approved = 1
        }

        /// <summary>
        /// Request types by the ids of the request type table (the same ids as
        /// Models.Base.RequestType).
        /// </summary>
        public enum RequestType
        {
            ShortageRequest = Models.Base.RequestType.PermissionRequest,
            OvertimeRequest = Models.Base.RequestType.OverTimeRequest,
            AirTicketRequest = Models.Base.RequestType.AirTicketRequest,
            FingerPrintRequest = Models.Base.RequestType.FingerPrintRequest,
            ResignationRequest = Models.Base.RequestType.ResignationRequest,
            CasualRequest = Models.Base.RequestType.CasualRequest,
            LoanRequest = Models.Base.RequestType.LoanRequest,
            PromotionRequest = Models.Base.RequestType.PromotionRequest,
            VacationRequest = Models.Base.RequestType.CombinedVacationRequest,
            PenaltyRequest = Models.Base.RequestType.PenaltyRequest,
            NewEmployeesRequest = Models.Base.RequestType.NewEmployeesRequest,
            DisclaimerForm = Models.Base.RequestType.DisclaimerRequest,
            OvertimeRequestFinal = Models.Base.RequestType.OverTimeRequestFinal,
            CompensationForADayOfRest = Models.Base.RequestType.CompensationRequestForADayOff,
            CompensationForADayOfRestFinal = Models.Base.RequestType.CompensationFromAdministration,
            NewHireRequest = Models.Base.RequestType.NewHireRequest,
            ChangeOfWeekholiday = Models.Base.RequestType.ChangeDayOffRequest
        }

        /// <summary>
        /// The Active flag of an employee or a delegation.
        /// </summary>
        public enum isActive
        {
            NoActive = 0
        }

        /// <summary>
        /// Codes of the reminder e-mail templates (they follow the codes of Models.Base.EmailTemplateCodes).
        /// </summary>
        public enum EmailTemplate
        {
            PendingRequestFirstLevelReminder = 125,
            PendingRequestUpLevelReminder = 126
        }
    }
}
