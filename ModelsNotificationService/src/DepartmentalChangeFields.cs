/*
 * Lists the values a promotion message can fill in: the employee's code, names, section and
 * department, the promotion date, and old and new pairs for position, level, salary, location and
 * section. Every value, the salaries included, is a string, so numbers and dates arrive as text.
 * Each Display attribute sets ResourceType, so its Name is the name of a static property of
 * NotificationFieldsRes that DisplayAttribute.GetName reads for the label.
 */
using System.ComponentModel.DataAnnotations;
using Models.NotificationService.Resources;

namespace Models.NotificationService
{
    /// <summary>
    /// The values a departmental-change (promotion) template can show.
    /// </summary>
    public class DepartmentalChangeFields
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
        /// The only date in this set; unlike the anniversary and new-hire sets there are no direct
        /// manager fields.
        /// </summary>
        [Display(Name = "PromotionDate", ResourceType = typeof(NotificationFieldsRes))]
        public string PromotionDate { get; set; }
        [Display(Name = "OldPosition", ResourceType = typeof(NotificationFieldsRes))]
        public string OldPosition { get; set; }
        [Display(Name = "NewPosition", ResourceType = typeof(NotificationFieldsRes))]
        public string NewPosition { get; set; }
        [Display(Name = "OldLevel", ResourceType = typeof(NotificationFieldsRes))]
        public string OldLevel { get; set; }
        [Display(Name = "NewLevel", ResourceType = typeof(NotificationFieldsRes))]
        public string NewLevel { get; set; }
        /// <summary>
        /// OldSalary and NewSalary are strings, so comparing them or working out the raise needs
        /// parsing first; here they are only shown.
        /// </summary>
        [Display(Name = "OldSalary", ResourceType = typeof(NotificationFieldsRes))]
        public string OldSalary { get; set; }
        [Display(Name = "NewSalary", ResourceType = typeof(NotificationFieldsRes))]
        public string NewSalary { get; set; }
        [Display(Name = "OldLocation", ResourceType = typeof(NotificationFieldsRes))]
        public string OldLocation { get; set; }
        [Display(Name = "NewLocation", ResourceType = typeof(NotificationFieldsRes))]
        public string NewLocation { get; set; }
        /// <summary>
        /// OldSection and NewSection have no Arabic counterparts, unlike SectionName and
        /// SectionNameAr above.
        /// </summary>
        [Display(Name = "OldSection", ResourceType = typeof(NotificationFieldsRes))]
        public string OldSection { get; set; }
        [Display(Name = "NewSection", ResourceType = typeof(NotificationFieldsRes))]
        public string NewSection { get; set; }
    }
}
