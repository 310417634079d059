/*
 * Defines a project document in several uses: an editable model validated by data annotations, a
 * grid row with permission flags, a bundle of country, project and category lists, and a detail
 * model with names in place of codes. The editable and detail models both carry file models with
 * raw bytes, so a loaded document holds all its file contents in memory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Models.Archive
{
    public class ProjectDocumentModel
    {
        /// <summary>
        /// Null when no code has been assigned; the grid and detail models use a plain int.
        /// </summary>
        public int? ProjectDocumentCode { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "SerialNoLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoRequired")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SerialNoExceededMaxLength")]
        public string SerialNo { get; set; }

        /// <summary>
        /// No range is set on the country, city, category, project or document type codes, so zero
        /// or negative codes pass these attributes.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "CountryLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SelectCountryRequiredMsg")]
        public int CountryCode { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "DestinationLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "SelectDestinationRequiredMsg")]
        public int CityCode { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "CategoryLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "CategoryRequired")]
        public int CategoryCode { get; set; }

        /// <summary>
        /// Attribute order has no effect; both the 250-character limit and the required check
        /// apply, and an empty or whitespace-only description fails Required.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "DescriptionLabel")]
        [MaxLength(250, ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "DescriptionExceededMaxLengthMsg")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "DescriptionRequired")]

        public string Description { get; set; }

        /// <summary>
        /// Note has no length or required rule, so any length and null pass.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "NoteLabel")]
        public string Note { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "ProjectCodeLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "ProjectCodeRequired")]
        public int ProjectCode { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "DocumentTypeCodeLabel")]
        [Required(ErrorMessageResourceType = typeof(Resources.ProjectDocumentRes), ErrorMessageResourceName = "DocumentTypeCodeRequired")]
        public int DocumentTypeCode { get; set; }

        /// <summary>
        /// CreationDate is not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "DateLabel")]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Both dates are optional and each is validated on its own.
        /// </summary>
        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "StartDateLabel")]
        public DateTime? StartDate { get; set; }

        [Display(ResourceType = typeof(Resources.ProjectDocumentRes), Name = "EndDateLabel")]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Each file carries its byte content, so serializing this model includes every file's
        /// bytes.
        /// </summary>
        public virtual List<ProjectDocumentFileModel> ProjectDocumentFiles { get; set; }
    }

    /// <summary>
    /// The three flags are plain values set by whoever fills the row; nothing here derives them.
    /// </summary>
    public class ProjectDocumentGridModel
    {
        public int ProjectDocumentCode { get; set; }
        public string SerialNo { get; set; }
        public string DocumentName { get; set; }
        public string Description { get; set; }
        public string ProjectName { get; set; }
        public bool CanEdit { get; set; }
        public bool IsBlocked { get; set; }
        public bool CanAddRequestEdit { get; set; }

        /// <summary>
        /// Shown as year-month-day in both display and edit mode.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime UploadDate { get; set; }
    }

    /// <summary>
    /// ProjectListModel carries CategoryCode, so the project list can be matched to a chosen
    /// category.
    /// </summary>
    public class ProjectDocumentCustomDataModel
    {
        public List<Common.CountryModel> Countries { get; set; }
        public List<ProjectListModel> Projects { get; set; }
        public List<CategoryModel> Categories { get; set; }
    }

    /// <summary>
    /// Counterpart of the editable model, with country, city, category, project and document type
    /// shown as names and dates formatted year-month-day.
    /// </summary>
    public class ProjectDocumentDetailModel
    {
        public int ProjectDocumentCode { get; set; }
        public string SerialNo { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public string CountryName { get; set; }
        public string CityName { get; set; }
        public string CategoryName { get; set; }
        public string ProjectName { get; set; }
        public bool IsRequestDocumentDetail { get; set; }
        public string DocumentTypeName { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime? StartDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime? EndDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Same file model as the editable one, content bytes included.
        /// </summary>
        public virtual List<ProjectDocumentFileModel> ProjectDocumentFiles { get; set; }
    }
}
