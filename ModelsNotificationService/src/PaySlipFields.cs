/*
 * Serves as the model of payslip mail templates; each property's Display attribute names a key of
 * NotificationFieldsRes, so a list of fields can show a localized label for each value.
 */
using System.ComponentModel.DataAnnotations;
using Models.NotificationService.Resources;

namespace Models.NotificationService
{
    /// <summary>
    /// The values a payslip mail template can show.
    /// </summary>
    public class PaySlipFields
    {
        /// <summary>
        /// With ResourceType set, DisplayAttribute.GetName reads the public static property of that
        /// Name on NotificationFieldsRes and throws if there is none, so a new field needs a
        /// matching resource entry.
        /// </summary>
        [Display(Name = "SalaryDueMonth", ResourceType = typeof(NotificationFieldsRes))]
        public string SalaryDueMonth { get; set; }
        [Display(Name = "EmployeeCode", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeCode { get; set; }
        [Display(Name = "EmployeeName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeName { get; set; }
        [Display(Name = "EmployeeArabicName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeArabicName { get; set; }
        [Display(Name = "ShortName", ResourceType = typeof(NotificationFieldsRes))]
        public string ShortName { get; set; }
        [Display(Name = "ShortNameAr", ResourceType = typeof(NotificationFieldsRes))]
        public string ShortNameAr { get; set; }
        [Display(Name = "MonthNameArabic", ResourceType = typeof(NotificationFieldsRes))]
        public string MonthNameArabic { get; set; }
        [Display(Name = "MonthNameEnglish", ResourceType = typeof(NotificationFieldsRes))]
        public string MonthNameEnglish { get; set; }
        /// <summary>
        /// Year and Month are short and byte, the same types as PYear and Period of
        /// NotifPaySlipModel; the other fields are text.
        /// </summary>
        [Display(Name = "Year", ResourceType = typeof(NotificationFieldsRes))]
        public short Year { get; set; }
        [Display(Name = "Month", ResourceType = typeof(NotificationFieldsRes))]
        public byte Month { get; set; }
    }
}
