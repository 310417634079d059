namespace Models.NotificationService
{
    /// <summary>
    /// The values a payslip mail template can show.
    /// </summary>
    public class PaySlipFields
    {
        public string SalaryDueMonth { get; set; }
        public string EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeArabicName { get; set; }
        public string ShortName { get; set; }
        public string ShortNameAr { get; set; }
        public string MonthNameArabic { get; set; }
        public string MonthNameEnglish { get; set; }
        public short Year { get; set; }
        public byte Month { get; set; }
    }
}
