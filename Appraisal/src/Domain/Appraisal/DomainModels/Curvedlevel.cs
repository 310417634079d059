namespace Domain.Appraisal.DomainModels
{
    /// <summary>
    /// A rating level that belongs to a curve.
    /// </summary>
    public class Curvedlevel
    {
        public int CurvedlevelCode { get; set; }
        public int CurveCode { get; set; }
        public int AppraisallevelCode { get; set; }
        public bool HandleDifferenceRound { get; set; }

        public virtual Curve Curve { get; set; }
        public virtual Appraisallevel Appraisallevel { get; set; }
    }
}
