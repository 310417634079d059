/*
 * Ties one month and year to an evaluation period, using plain ints with no range attribute.
 */
#region #USING
#endregion
namespace Models.Appraisal
{
    public class EvaluationPeriodMonthModel
    {
        #region #PROPERTIES
        public int? EvaluationPeriodMonthCode { get; set; }

        public int EvaluationPeriodCode { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }

        #endregion
    }

}
