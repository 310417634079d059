/*
 * Carries one nullable objective code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class ObjectiveModel
    {
        public int? ObjectiveCode { get; set; }
    }
}
