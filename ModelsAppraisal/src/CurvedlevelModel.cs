/*
 * Joins a curve to an appraisal level, with a flag for handling rounding differences, and
 * navigates back to both.
 */
#region #USING

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Models.Base;

#endregion

namespace Models.Appraisal
{
    public class CurvedlevelModel
    {
        public int CurvedlevelCode { get; set; }
        public int CurveCode { get; set; }
        public int AppraisallevelCode { get; set; }
        public bool HandleDifferenceRound { get; set; }

        public virtual CurveModel Curve { get; set; }
        public virtual AppraisallevelModel Appraisallevel { get; set; }

    }
}
