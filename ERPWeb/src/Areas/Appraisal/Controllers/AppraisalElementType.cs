namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// AppraisalElement.ElementTypeCode as the screens name it: competencies are type 2 (KPIs 1).
    /// </summary>
    public enum AppraisalElementType
    {
        Competencies = 2
    }
}
