/*
 * Carries one nullable competency type code, which stays null until it is assigned.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencyTypeModel
    {
        public int? CompetencyTypeCode { get; set; }
    }
}
