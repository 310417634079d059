/*
 * Plain record pairing a nullable measure tool code with English and Arabic names.
 */
namespace Models.PMS.PerformanceSystem
{
    public class MeasureToolModel
    {
        public int? MeasureToolCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}
