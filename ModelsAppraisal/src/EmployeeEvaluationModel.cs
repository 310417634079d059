/*
 * Maps the EmployeeEvaluation table: one employee's evaluation for an evaluation type and period.
 * It stores division, department and section codes next to their Current counterparts, along with
 * audit fields, status, overall percentage, period bounds and display names. It owns a list of
 * EmployeeEvaluationCategoryModel rows, which the constructor starts empty.
 */
using Models.Appraisal.Resources;
using Models.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EmployeeEvaluation", Schema = "Appraisal")]
    [PrimaryKey("EmployeeEvaluationCode")]
    public class EmployeeEvaluationModel : IAuditModel
    {
        public int? EmployeeEvaluationCode { get; set; }

        public int EmployeeCode { get; set; }

        public int EvaluationTypeCode { get; set; }
        public string DepartmentCode { get; set; }
        public string SectionCode { get; set; }
        public string DivisionCode { get; set; }
        public int EvaluationPeriodCode { get; set; }

        public int CreatedBy { get; set; }

        /// <summary>
        /// With ApplyFormatInEditMode, edit fields render the date as a four-digit year, two-digit
        /// month and two-digit day joined by hyphens, which is the form HTML date inputs read. An
        /// unset CreationDate holds DateTime.MinValue.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Display(Name = "CreationDateLabel", ResourceType = typeof(EmployeeEvaluationRes))]
        public DateTime CreationDate { get; set; }

        /// <summary>
        /// The HijriDate check takes its message from the MsgInvalidHijriDateFormat key in the
        /// shared ValidationMessageRes resource, not from EmployeeEvaluationRes.
        /// </summary>
        [Display(Name = "CreationDateHijriLabel", ResourceType = typeof(EmployeeEvaluationRes))]
        [HijriDate(ErrorMessageResourceName = "MsgInvalidHijriDateFormat", ErrorMessageResourceType = typeof(Models.Base.Resources.ValidationMessageRes))]
        public string CreationDateHijri { get; set; }

        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        /// <summary>
        /// A new instance starts at 0, the same number as EmployeeEvaluationEnum.Opened.
        /// </summary>
        public int Status { get; set; }
        public double Percentage { get; set; }
        public bool NotEvaluated { get; set; }
        public string EvaluationTypeName { get; set; }
        public string EmployeeName { get; set; }
        public string SectionName { get; set; }
        public string DivisionName { get; set; }
        public string DepartmentName { get; set; }
        public string PositionName { get; set; }
        public string LevelName { get; set; }
        public string CurrentDivisionCode { get; set; }
        public string CurrentDepartmentCode { get; set; }
        public string CurrentSectionCode { get; set; }

        /// <summary>
        /// Uses the same edit format as CreationDate. Both period bounds are non-nullable, so an
        /// unset one is DateTime.MinValue.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime PeriodFromDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime PeriodToDate { get; set; }

        public bool IsSelected { get; set; }
        public bool BlockEvaluate { get; set; }
        public List<EmployeeEvaluationCategoryModel> EmployeeEvaluationCategories { get; set; }

        public EmployeeEvaluationModel()
        {
            EmployeeEvaluationCategories = new List<EmployeeEvaluationCategoryModel>();
        }

        /// <summary>
        /// Status of an evaluation: a new one is open (0) until it is completed.
        /// </summary>
        public enum EmployeeEvaluationEnum : byte
        {
            /// <summary>
            /// Because the enum is nested in the class, it is reached as
            /// EmployeeEvaluationModel.EmployeeEvaluationEnum.Opened. Status is an int and the enum
            /// is byte-based, so comparing the two needs a cast.
            /// </summary>
            Opened = 0
        }
    }
}
