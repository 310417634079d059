/*
 * Gives request type ids, with some values under two names: Overtime equals OverTimeRequest,
 * Advance equals LoanRequest, and ChangeDayOffApproval equals ChangeDayOff.
 */
namespace DAL.WorkFlow
{
    /// <summary>
    /// Request type ids of the request type table.
    /// </summary>
    public enum RequestTypes
    {
        PermissionRequest = 2,
        OverTimeRequest = 3,
        Overtime = OverTimeRequest,
        Tickets = 4,
        FingerPrintCorrection = 5,
        Resignation = 6,
        CasualRequest = 7,
        LoanRequest = 8,
        Advance = LoanRequest,
        PromotionRequest = 10,
        Holidays = 12,
        Penalty = 13,
        NewEmployeesRequest = 14,
        DisclaimerRequest = 17,
        OvertimeFinalSignature = 20,
        CompensationRequestForADayOfRest = 21,
        CompensationRequestFinalDayRestSignature = 22,
        /// <summary>
        /// HireDate carries 32, the same id as NewHireRequest in RequestTypeEnum.
        /// </summary>
        HireDate = 32,
        ChangeDayOff = 64,
        ChangeDayOffApproval = ChangeDayOff
    }
}
