/*
 * Describes a dated step of an evaluation type in Appraisal.EvaluationRepeatDates. Each row has a
 * from date, a to date, a step number and a DateType whose values match RepeatedDateTypeEnum.
 */
#region #USING

using System;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

#endregion

using System.ComponentModel.DataAnnotations;

namespace Models.Appraisal
{
    [Table("EvaluationRepeatDates", Schema = "Appraisal")]
    [PrimaryKey("EvaluationRepeatDateCode")]
    public class EvaluationRepeatDatesModel : IAuditModel
    {
        public int EvaluationRepeatDateCode { get; set; }

        /// <summary>
        /// The format also applies in edit mode, giving a four-digit year, two-digit month and
        /// two-digit day joined by hyphens.
        /// </summary>
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime FromDate { get; set; }

        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime ToDate { get; set; }

        /// <summary>
        /// Stored as an int while the enum is byte-based; casting a value such as 4 gives an enum
        /// value that matches no member, without error.
        /// </summary>
        public int DateType { get; set; }

        public int StepNumber { get; set; }

        public int EvaluationTypeCode { get; set; }

        /// <summary>
        /// The employee date a repeated step counts from (DateType).
        /// </summary>
        public enum RepeatedDateTypeEnum : byte
        {
            HiringDate = 1,
            ContractDate = 2,
            ProbationDate = 3
        }
      
    }
}
