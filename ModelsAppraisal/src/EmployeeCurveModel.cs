/*
 * Pairs a Values string with a Text string, with no validation.
 */
#region #USING
#endregion

namespace Models.Appraisal
{
    public class EmployeeCurveModel
    {
        #region
        public string Values { get; set; }

        public string Text { get; set; }
        #endregion
    }
}
