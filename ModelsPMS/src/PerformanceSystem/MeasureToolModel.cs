/*
 * Carries one nullable measure tool code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class MeasureToolModel
    {
        public int? MeasureToolCode { get; set; }
    }
}
