/*
 * Carries one nullable goal type code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class GoalTypeModel
    {
        public int? GoalTypeCode { get; set; }
    }
}
