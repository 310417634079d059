/*
 * Defines the shapes of a work cube record for reading, saving, grid display and searching. The
 * save model adds required checks with labels and messages from LaporOfficeReceiptRes. The grid
 * model adds the employee and creator names and the creation date, and the search model extends
 * QuickSearchModel with optional filters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Models.Base;
using Models.Personal.Resources.Personal;

namespace Models.Personal.PersonalApi
{
    /// <summary>
    /// Read shape: every code is a plain int, and the Hijri dates are text kept beside the DateTime
    /// values.
    /// </summary>
    public class WorkCubeApiModel
    {
        public int WorkCubeCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime CubeIssueDate { get; set; }
        public string CubeIssuePlace { get; set; }
        public DateTime? CubeSavedDate { get; set; }
        public string CubeIssueNumber { get; set; }
        public string CubeIssueDateHijri { get; set; }
        public string CubeSavedDateHijri { get; set; }
    }

    /// <summary>
    /// WorkCubeCode is nullable here, unlike in the read and grid models, so the same model can
    /// carry a record with or without a code.
    /// </summary>
    public class WorkCubeSaveApiModel
    {
        public int? WorkCubeCode { get; set; }

        [Display(ResourceType = typeof(LaporOfficeReceiptRes), Name = "EmployeeNameLabel")]
        [Required(ErrorMessageResourceName = "EmployeeIsRequired", ErrorMessageResourceType = typeof(LaporOfficeReceiptRes))]
        public int EmployeeCode { get; set; }

        [Display(ResourceType = typeof(LaporOfficeReceiptRes), Name = "CubeIssueDateLabel")]
        [Required(ErrorMessageResourceName = "CubeIssueDateRequired", ErrorMessageResourceType = typeof(LaporOfficeReceiptRes))]
        public DateTime CubeIssueDate { get; set; }

        [Display(ResourceType = typeof(LaporOfficeReceiptRes), Name = "CubeIssuePlaceLabel")]
        [Required(ErrorMessageResourceName = "CubeIssuePlaceRequired", ErrorMessageResourceType = typeof(LaporOfficeReceiptRes))]
        public string CubeIssuePlace { get; set; }

        /// <summary>
        /// CubeSavedDate is the only optional date: it has a label but no Required rule.
        /// </summary>
        [Display(ResourceType = typeof(LaporOfficeReceiptRes), Name = "CubeSavedDateLabel")]
        public DateTime? CubeSavedDate { get; set; }

        [Display(ResourceType = typeof(LaporOfficeReceiptRes), Name = "CubeIssueNumberLabel")]
        [Required(ErrorMessageResourceName = "CubeIssueNumberRequired", ErrorMessageResourceType = typeof(LaporOfficeReceiptRes))]
        public string CubeIssueNumber { get; set; }
    }

    public class WorkCubeGridApiModel
    {
        public int WorkCubeCode { get; set; }
        public int EmployeeCode { get; set; }
        public string EmployeeName { get; set; }
        /// <summary>
        /// Dates are marked as date-only and formatted as day/month/year for both display and
        /// editing.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime CubeIssueDate { get; set; }
        public string CubeIssuePlace { get; set; }
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime? CubeSavedDate { get; set; }
        public string CubeIssueNumber { get; set; }

        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// CreatedBy holds the creator's code and CreatedByName holds the resolved name for showing
        /// in the grid.
        /// </summary>
        public string CreatedByName { get; set; }
        public int CreatedBy { get; set; }        

    }

    /// <summary>
    /// Each filter is nullable or a string, so a null filter means no value was given for that
    /// criterion.
    /// </summary>
    public class WorkCubeSearchModel : QuickSearchModel
    {
        public int? SrchEmployeeCode { get; set; }
        public DateTime? SrchIssueDate { get; set; }
        public string SrchIssueNumber { get; set; }
        public string SrchIssuePlace { get; set; }
    }

}
