/*
 * Names the request kinds with the fixed numeric ids of the request type table, so each member
 * stands for one row of that table.
 */
namespace DAL.WorkFlow
{
    /// <summary>
    /// Request type ids of the request type table.
    /// </summary>
    public enum WorkFlowTypes
    {
        /// <summary>
        /// The values are not contiguous, running from 2 to 64; each must equal its table id, so
        /// renumbering a member breaks its match.
        /// </summary>
        PermissionRequest = 2,
        OverTimeRequest = 3,
        AirTicketRequest = 4,
        FingerPrintRequest = 5,
        ResignationRequest = 6,
        CasualRequest = 7,
        LoanRequest = 8,
        PromotionRequest = 10,
        VacationRequest = 12,
        PenaltyRequest = 13,
        NewEmployeesRequest = 14,
        DisclaimerRequest = 17,
        FinalApprovalOvertimeRequest = 20,
        CompensationRequestForADayOfRest = 21,
        FinalApprovalCompensationRequestForADayOfRest = 22,
        NewHireRequest = 32,
        ChangeDayoffRequest = 64
    }
}
