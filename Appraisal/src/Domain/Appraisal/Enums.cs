namespace Domain.Appraisal
{
    /// <summary>
    /// Enumerations of the appraisal rules, read as Enums.X.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// AppraisalElement.ElementTypeCode: performance indicators (KPIs, which carry a target
        /// value) and competencies.
        /// </summary>
        public enum AppraisalElementsType
        {
            PerfIndicator = 1,
            Competency = 2
        }
    }
}
