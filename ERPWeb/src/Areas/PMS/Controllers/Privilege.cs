namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// Privilege ids of the competency settings screens that check Privilege (from 43111).
    /// </summary>
    public static class Privilege
    {
        public const int CompetencySettingsView = 43111;
        public const int CompetencySettingsEdit = 43112;
    }
}
