namespace Domain.Appraisal
{
    /// <summary>
    /// AppraisalElement.ElementTypeCode: key performance indicators and competencies.
    /// </summary>
    public enum ElementTypeEnum
    {
        KPI = 1,
        Competency = 2
    }
}
