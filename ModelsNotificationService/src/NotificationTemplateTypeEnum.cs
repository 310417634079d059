/*
 * Numbers each notification kind so code can use named template-type codes instead of raw
 * integers; the numbers run from 1 to 29, with one alias.
 */
namespace Models.NotificationService
{
    /// <summary>
    /// The notification kinds (NotificationTemplateType codes) whose templates the screens edit.
    /// </summary>
    public enum NotificationTemplateTypeEnum
    {
        /// <summary>
        /// Numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        NotScannedIn = 1,
        NotScannedOut = 2,
        LateArrival = 3,
        EarlyDeparture = 4,
        TimePermissionRequestNotification = 5,
        NewHiringEmployees = 6,
        AnniversaryHiringEmployees = 7,
        ProbationEmployees = 8,
        DepartmentChanges = 9,
        Resignation = 10,
        EmployeesBirthDays = 11,
        VacationTransactionNotification = 12,
        EmployeesContractExpiration = 13,
        MonthlyPayslip = 14,
        /// <summary>
        /// An alias with the same value, 14, as MonthlyPayslip; Enum.ToString on 14 returns one of
        /// the two names, so compare values, not names.
        /// </summary>
        MailOfTheSalaryReviewReceipt = MonthlyPayslip,
        EmployeesDocumentExpiration = 15,
        EmployeesEmiratesIDExpiration = 16,
        EmployeesPassportExpiration = 17,
        EmployeesVisaExpiration = 18,
        EmployeesInsuranceExpiration = 19,
        EmployeesCertificateExpiration = 20,
        EmployeesWorkPermitExpiration = 21,
        EmployeesMedicalLicenseExpiration = 22,
        EmployeesLabourCardExpiration = 23,
        EmployeesWomenCardExpiration = 24,
        EmployeesBankDetailsExpiration = 25,
        EmployeesRetirement = 26,
        EmployeesReachingVacationDay = 27,
        ApprovalSalary = 28,
        LeaveRequestRejection = 29
    }
}
