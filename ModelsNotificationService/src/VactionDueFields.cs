/*
 * Carries a due month with an employee's code and two names, all as strings. Each Display Name is
 * a resource key on NotificationFieldsRes.
 */
using System.ComponentModel.DataAnnotations;
using Models.NotificationService.Resources;

namespace Models.NotificationService
{
    /// <summary>
    /// The values a vacation-balance mail template can show.
    /// </summary>
    public class VactionDueFields
    {
        /// <summary>
        /// The key keeps the VactionDueMonth spelling and has to match the resource property name
        /// exactly for the lookup to work.
        /// </summary>
        [Display(Name = "VactionDueMonth", ResourceType = typeof(NotificationFieldsRes))]
        public string VactionDueMonth { get; set; }
        [Display(Name = "EmployeeCode", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeCode { get; set; }
        [Display(Name = "EmployeeName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeName { get; set; }
        [Display(Name = "EmployeeArabicName", ResourceType = typeof(NotificationFieldsRes))]
        public string EmployeeArabicName { get; set; }
    }
}
