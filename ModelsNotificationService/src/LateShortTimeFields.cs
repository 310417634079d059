/*
 * Lists the values a late-arrival or early-departure message can fill in: the employee's code and
 * names, section and department in English and Arabic, the number of minutes and the event date.
 * Each Display Name is the name of a NotificationFieldsRes property that DisplayAttribute.GetName
 * reads for the label.
 */
using System.ComponentModel.DataAnnotations;
using Models.NotificationService.Resources;

namespace Models.NotificationService
{
    /// <summary>
    /// The values a late-arrival or early-departure template can show.
    /// </summary>
    public class LateShortTimeFields
    {
        [Display(Name = "EmployeeCode", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeCode { get; set; }
        [Display(Name = "EmployeeName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeName { get; set; }
        [Display(Name = "EmployeeArabicName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeArabicName { get; set; }
        [Display(Name = "SectionName", ResourceType = typeof(NotificationFieldsRes))]
        public string SectionName { get; set; }
        [Display(Name = "SectionNameAr", ResourceType = typeof(NotificationFieldsRes))]
        public string SectionNameAr { get; set; }
        [Display(Name = "DepartmentName", ResourceType = typeof(NotificationFieldsRes))]
        public string DepartmentName { get; set; }
        [Display(Name = "DepartmentNameAr", ResourceType = typeof(NotificationFieldsRes))]
        public string DepartmentNameAr { get; set; }
        /// <summary>
        /// The only non-string value in these template sets; as an int it reads as 0 when unset
        /// rather than null.
        /// </summary>
        [Display(Name = "MinutesCount", ResourceType = typeof(NotificationFieldsRes))]
        public int MinutesCount { get; set; }
        /// <summary>
        /// A string, so the date of the late arrival or early departure arrives already written as
        /// text.
        /// </summary>
        [Display(Name = "EventDate", ResourceType = typeof(NotificationFieldsRes))]
        public string EventDate { get; set; }
    }
}
