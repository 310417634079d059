/*
 * Holds department evaluation search fields: string codes plus a nullable evaluation type and
 * period that stay null when unset.
 */
#region #USING
#endregion

namespace Models.Appraisal
{
    public class DepartmentEvaluationSearch
    {
        #region

        public string SrchDepartmentCode { get; set; }

        public string SrchSectionCode { get; set; }

        public string SrchPositionCode { get; set; }

        public int? SrchEvaluationTypeCode { get; set; }

        public int? SrchEvaluationPeriod { get; set; }
     
        #endregion
    }
}
