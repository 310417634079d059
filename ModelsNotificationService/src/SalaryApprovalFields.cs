/*
 * Carries Period, PYear and CloseDate as strings. Each Display Name is a key read from
 * NotificationFieldsRes, so captions are localized and every key must exist there.
 */
using System.ComponentModel.DataAnnotations;
using Models.NotificationService.Resources;

namespace Models.NotificationService
{
    /// <summary>
    /// The values a salary-approval (month closing) template can show.
    /// </summary>
    public class SalaryApprovalFields
    {
        [Display(Name = "Period", ResourceType = typeof(NotificationFieldsRes))]
        public string Period { get; set; }
        [Display(Name = "PYear", ResourceType = typeof(NotificationFieldsRes))]
        public string PYear { get; set; }
        [Display(Name = "CloseDate", ResourceType = typeof(NotificationFieldsRes))]
        public string CloseDate { get; set; }
    }
}
