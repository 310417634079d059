/*
 * A row model whose only member is a CanEdit flag, which defaults to false.
 */
namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencyManagerHierarchyModel
    {
        public bool CanEdit { get; set; }
    }
}
