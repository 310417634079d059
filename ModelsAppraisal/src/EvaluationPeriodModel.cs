/*
 * Holds one evaluation period with Gregorian and Hijri start and end dates, the months it covers,
 * a status byte and notification settings. Data-annotation attributes drive the labels, required
 * checks, Hijri format checks and the end-after-start check, each with a message looked up from
 * resource classes. Two read-only properties build display text from the dates and status. The
 * constructor gives every new instance a non-null month list.
 */
using Models.Appraisal.Resources;
using Models.Base;
using Models.Base.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Models.Appraisal
{
    [Table("EvaluationPeriod", Schema = "Appraisal")]
    [PrimaryKey("EvaluationPeriodCode")]
    public class EvaluationPeriodModel : IAuditModel
    {
        public int? EvaluationPeriodCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.EvaluationTypeLabel))]
        public int? EvaluationTypeCode { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.PeriodFromDateLabel))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.PeriodFromDateRequired))]
        public DateTime? PeriodFromDate { get; set; }

        /// <summary>
        /// The Hijri dates are kept as text beside the Gregorian ones; each must be present and
        /// pass the HijriDate format check, and nothing here ties it to the matching DateTime.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.PeriodFromDateHijriLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.PeriodFromDateHijriRequired))]
        [HijriDate(ErrorMessageResourceType = typeof(ValidationMessageRes), ErrorMessageResourceName = nameof(ValidationMessageRes.MsgInvalidHijriDateFormat))]
        public string PeriodFromDateHijri { get; set; }



        /// <summary>
        /// GreaterDate finds the start date by the string "PeriodFromDate", not by nameof, so
        /// renaming that property means updating this string as well.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.PeriodToDateLabel))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.PeriodToDateRequired))]
        [GreaterDate(EnableEquality = true, EarlierDateField = "PeriodFromDate", ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.ToDateGreaterThanFromDate))]
        public DateTime? PeriodToDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.PeriodToDateHijriLabel))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.PeriodToDateHijriRequired))]
        [HijriDate(ErrorMessageResourceType = typeof(ValidationMessageRes), ErrorMessageResourceName = nameof(ValidationMessageRes.MsgInvalidHijriDateFormat))]
        public string PeriodToDateHijri { get; set; }

        /// <summary>
        /// Required only rejects a null list; since the constructor assigns an empty list, a period
        /// with zero months still passes unless a caller sets the property to null.
        /// </summary>
        [Display(ResourceType = typeof(CommonRes), Name = nameof(CommonRes.Months))]
        [Required(ErrorMessageResourceType = typeof(EvaluationTypeRes), ErrorMessageResourceName = nameof(EvaluationTypeRes.MonthRequired))]
        public List<EvaluationPeriodMonthModel> EvaluationPeriodMonths { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.EvaluationTypeNameLabel))]
        public string EvaluationTypeName { get; set; }

        public int EvaluationYear { get; set; }

        /// <summary>
        /// EvaluationPeriodStatusName treats only the value 3 as finished; every other value,
        /// including the default 0, reads as open.
        /// </summary>
        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.EvaluationIsStartedLabel))]
        public byte Status { get; set; }

        public int StepNumber { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.StartNotificationDateLabel))]
        [DisplayFormat(ApplyFormatInEditMode = true, DataFormatString = "{0:yyyy-MM-dd}")]
        public DateTime? StartNotificationDate { get; set; }

        [Display(ResourceType = typeof(EvaluationTypeRes), Name = nameof(EvaluationTypeRes.RepetitionRateLabel))]
        public double? RepetitionRate { get; set; }


        /// <summary>
        /// Builds the text From, start, To, end, from the resource words and yyyy-MM-dd.
        /// string.Format turns a null date into an empty string, so a missing end date leaves
        /// nothing after To. The year, month and day follow the current culture's calendar.
        /// </summary>
        public string EvaluationPeriodName
        {
            get
            {
                return CommonRes.From + " " + string.Format("{0:yyyy-MM-dd}", this.PeriodFromDate) + " " + CommonRes.To + " " + string.Format("{0:yyyy-MM-dd}", this.PeriodToDate);
            }
        }

        /// <summary>
        /// Same text as EvaluationPeriodName plus a space and a status word: Status 3 appends the
        /// finished message, and Status 1 or any other value appends the open message.
        /// </summary>
        public string EvaluationPeriodStatusName
        {
            get
            {
                return CommonRes.From + " " + string.Format("{0:yyyy-MM-dd}", this.PeriodFromDate) + " " + CommonRes.To + " " + string.Format("{0:yyyy-MM-dd}", this.PeriodToDate) + " " + (Status == 3 ? EvaluationTypeRes.MsgFinished : EvaluationTypeRes.MsgOpen);

            }
        }

        public EvaluationPeriodModel()
        {
            EvaluationPeriodMonths = new List<EvaluationPeriodMonthModel>();
        }
    }
}
