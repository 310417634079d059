/*
 * Carries one nullable company goal code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompanyGoalModel
    {
        public int? CompanyGoalCode { get; set; }
    }
}
