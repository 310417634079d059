/*
 * Validated document-type record. Name and Arabic_Name are each required and capped at 250
 * characters, ShortName is required with no length cap, and a flag marks employee availability.
 * Labels and messages are looked up in EmpDocumentTypeRes by key.
 */
using Models.Archive.Resources;
using Models.Base;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Archive
{
    public class EmpDocumentTypeModel
    {
        /// <summary>
        /// Nullable and without validation, so a form can post without a code.
        /// </summary>
        public Int32? DocumentTypeCode { get; set; }

        [Display(ResourceType = typeof(EmpDocumentTypeRes), Name = "NameLabel")]
        [Required(ErrorMessageResourceType = typeof(EmpDocumentTypeRes), ErrorMessageResourceName = "NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(EmpDocumentTypeRes), ErrorMessageResourceName = "NameExceededMaxLength")]
        public string Name { get; set; }

        [Display(ResourceType = typeof(EmpDocumentTypeRes), Name = "Arabic_NameLabel")]
        [Required(ErrorMessageResourceType = typeof(EmpDocumentTypeRes), ErrorMessageResourceName = "Arabic_NameRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(EmpDocumentTypeRes), ErrorMessageResourceName = "Arabic_NameExceededMaxLength")]
        public string Arabic_Name { get; set; }

        [Display(ResourceType = typeof(EmpDocumentTypeRes), Name = "ShortNameLabel")]
        [Required(ErrorMessageResourceType = typeof(EmpDocumentTypeRes), ErrorMessageResourceName = "ShortNameRequired")]
        public string ShortName { get; set; }

        /// <summary>
        /// A bool, so it defaults to false when not set.
        /// </summary>
        [Display(ResourceType = typeof(EmpDocumentTypeRes), Name = "IsAvailableToEmployeeLabel")]
        public bool IsAvailableToEmployee { get; set; }
    }
}
