/*
 * Carries one nullable KPI element code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class KPIElementModel
    {
        public int? KPIElementCode { get; set; }
    }
}
