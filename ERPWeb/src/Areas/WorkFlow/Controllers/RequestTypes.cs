namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Request type ids of the request type table, as the track and history screens name them
    /// (the same ids as Models.Base.RequestType).
    /// </summary>
    public enum RequestTypes
    {
        Permission = 2,
        OverTime = 3,
        Overtime = OverTime,
        AirTicket = 4,
        FingerPrint = 5,
        Resignation = 6,
        Casual = 7,
        Loan = 8,
        Promotion = 10,
        PromotionPayroll = Promotion,
        Vacation = 12,
        Penalty = 13,
        DepartmentRequest = 14,
        DisclaimerRequest = 17,
        FinalOverTime = 20,
        ApprovalForOvertimeRequest = FinalOverTime,
        CompensationDay = 21,
        CompensationRequestForADayOfRest = CompensationDay,
        FinalCompensation = 22,
        CompensationRequestFinalDayRestSignature = FinalCompensation,
        NewHire = 32,
        CandidateRequest = 36,
        ChangeDayOff = 64,
        ChangeDayoffRequest = ChangeDayOff
    }
}
