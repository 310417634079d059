/*
 * A row model whose only member is a CanEdit flag, which defaults to false.
 */
namespace Models.PMS.PerformanceSystem
{
    public class CompetencySettingByIdModel
    {
        public bool CanEdit { get; set; }
    }
}
