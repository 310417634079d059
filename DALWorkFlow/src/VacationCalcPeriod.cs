namespace DAL.WorkFlow
{
    /// <summary>
    /// How the vacation balance period is counted (the vacation balance settings): the base modes take the codes VacationDueRepository's VacBalanceCalcPeriod switch uses (8 closing month, 9 current month, 28 vacation start), and the combined, resignation and employee service settings take 11 to 15, 21 to 25 and 31 to 35.
    /// </summary>
    public enum VacationCalcPeriod
    {
        AccordingToCurrentMonth = 9,
        SystemMonth = AccordingToCurrentMonth,
        AccordingToClosingMonth = 8,
        UnRelativeToCurrentMonthClosingMonthInYearPeriod = 3,
        VacationFromDate = 28,
        UntilVacationFormDate = 5,
        AccordingToCurrentMonthCombined = 11,
        AccordingToClosingMonthCombined = 12,
        UnRelativeToCurrentMonthClosingMonthInYearPeriodCombined = 13,
        VacationFromDateCombined = 14,
        UntilVacationFormDateCombined = 15,
        AccordingToCurrentMonthResignation = 21,
        AccordingToClosingMonthResignation = 22,
        UnRelativeToCurrentMonthClosingMonthInYearPeriodResignation = 23,
        VacationFromDateResignation = 24,
        UntilVacationFormDateResignation = 25,
        AccordingToCurrentMonthEmployeeService = 31,
        AccordingToClosingMonthEmployeeService = 32,
        UnRelativeToCurrentMonthClosingMonthInYearPeriodEmployeeService = 33,
        VacationFromDateEmployeeService = 34,
        UntilVacationFormDateEmployeeService = 35
    }
}
