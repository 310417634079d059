namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// How many occurrences an attendance point rule lets pass before it counts: none.
    /// </summary>
    public enum AbsenceExemptions
    {
        None = 0
    }
}
