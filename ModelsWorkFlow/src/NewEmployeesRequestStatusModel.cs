/*
 * Holds the status data of a new-employees request: one class carries a single status entry for
 * editing, the other a read-only row for the status history list. Both use Display attributes that
 * read their label text from resource classes, so the shown label follows the resource culture
 * rather than the property name.
 */
using Models.WorkFlow.Resources;
using System;
using System.ComponentModel.DataAnnotations;

namespace Models.WorkFlow
{
    public class NewEmployeesRequestStatusModel
    {
        /// <summary>
        /// Nullable key, so an entry can exist without a status code assigned to it.
        /// </summary>
        public int? NewEmployeesRequestStatusCode { get; set; }
        public int NewEmployeesRequestCode { get; set; }
        /// <summary>
        /// The Required message comes from the EmploymentStatusRequired resource rather than a
        /// literal string.
        /// </summary>
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.EmploymentStatusLabel))]
        [Required(ErrorMessageResourceType = typeof(NewEmployeesRequestRes), ErrorMessageResourceName = nameof(NewEmployeesRequestRes.EmploymentStatusRequired))]
        public int EmploymentStatusTypesCode { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CurrentEmploymentStatusLabel))]
        public string EmploymentStatusTypesName { get; set; }
        public bool EmploymentStatusTypesIsClosed { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CommentLabel))]
        public string Comment { get; set; }
        /// <summary>
        /// Shares the CommentLabel resource with Comment, so both fields show the same label text.
        /// </summary>
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CommentLabel))]
        public string NewComment { get; set; }
        public int CreatedBy { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CreatedByLabel))]
        public string CreatedByName { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CreationDateLabel))]
        public DateTime CreationDate { get; set; }
    }
    public class NewEmployeesRequestEmploymentStatusHistoryModel
    {
        public int NewEmployeesRequestStatusCode { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.EmploymentStatusLabel))]
        public string EmploymentStatusTypesName { get; set; }
        /// <summary>
        /// The label is taken from the common resource class, not the request-specific one that the
        /// other properties use.
        /// </summary>
        [Display(ResourceType = typeof(Base.Resources.CommonRes), Name = nameof(Base.Resources.CommonRes.ClosedLabel))]
        public bool EmploymentStatusTypesIsClosed { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CommentLabel))]
        public string Comment { get; set; }
        [Display(ResourceType = typeof(NewEmployeesRequestRes), Name = nameof(NewEmployeesRequestRes.CreationDateLabel))]
        public DateTime CreationDate { get; set; }
    }
}
