namespace DAL.WorkFlow
{
    /// <summary>
    /// How the vacation balance period is counted (the vacation balance settings): the base modes are 1 to 5, and the combined, resignation and employee service settings take the same modes plus 10, 20 and 30.
    /// </summary>
    public enum VacationCalcPeriod
    {
        AccordingToCurrentMonth = 1,
        SystemMonth = AccordingToCurrentMonth,
        AccordingToClosingMonth = 2,
        UnRelativeToCurrentMonthClosingMonthInYearPeriod = 3,
        VacationFromDate = 4,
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
