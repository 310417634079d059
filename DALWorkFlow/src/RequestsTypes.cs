/*
 * Carries the same seventeen ids as RequestTypes under other names and without aliases; for
 * example OverTimeRequestFinalList is 20 where RequestTypes has OvertimeFinalSignature.
 */
namespace DAL.WorkFlow
{
    /// <summary>
    /// Request type ids of the request type table.
    /// </summary>
    public enum RequestsTypes
    {
        PermissionRequest = 2,
        OverTimeRequest = 3,
        AirTicketRequest = 4,
        FingerPrint = 5,
        ResignationRequest = 6,
        CasualRequest = 7,
        EmployeeLoanRequest = 8,
        PromotionRequest = 10,
        VacationRequest = 12,
        PenaltyRequest = 13,
        NewEmployeesRequest = 14,
        DisclaimerRequest = 17,
        OverTimeRequestFinalList = 20,
        CompensationRequestForADayOfRestRequest = 21,
        CompensationRequestFinalDayRestRequest = 22,
        NewHireRequest = 32,
        ChangeDayoff = 64
    }
}
