/*
 * Carries evaluation type names in Arabic and English and the period bounds for an evaluation
 * notification, with labels from EvaluationTypeRes.
 */
#region #USING
#endregion
using System.ComponentModel.DataAnnotations;

namespace Models.Appraisal
{
    public class SendNotificationToEvaluatioFields
    {
        #region #PROPERTIES


        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "EvaluationTypeArLabel")]
        public string EvaluationTypeAr { get; set; }
        
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "EvaluationTypeEnLabel")]
        public string EvaluationTypeEn { get; set; }

        /// <summary>
        /// The period dates are strings, so no date parsing or format check happens here and any
        /// text is accepted.
        /// </summary>
        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "PeriodFromDateLabel")]
        public string PeriodFromDate { get; set; }

        [Display(ResourceType = typeof(Resources.EvaluationTypeRes), Name = "PeriodToDateLabel")]
        public string PeriodToDate { get; set; }



        #endregion
    }
}
