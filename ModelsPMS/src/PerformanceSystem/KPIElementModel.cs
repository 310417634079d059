/*
 * Plain record pairing a nullable KPI element code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class KPIElementModel
    {
        public int? KPIElementCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
