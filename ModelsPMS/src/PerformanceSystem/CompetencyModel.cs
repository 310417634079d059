/*
 * Carries one nullable competency code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyModel
    {
        public int? CompetencyCode { get; set; }
    }
}
