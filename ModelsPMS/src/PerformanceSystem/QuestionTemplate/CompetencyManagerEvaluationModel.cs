/*
 * Bundles a master CanEdit flag, a setting detail code, a list of manager hierarchy rows, a list
 * of manager user rows and one separate manager user. Each of these rows has its own CanEdit flag.
 * The lists and the single user are null until they are assigned.
 */
using System.Collections.Generic;

namespace Models.PMS.PerformanceSystem.QuestionTemplate
{
    public class CompetencyManagerEvaluationModel
    {
        public bool CanEdit { get; set; }
        public List<CompetencyManagerHierarchyModel> CompetencyManagerHierarchies { get; set; }
        public List<CompetencyManagerUserModel> CompetencyManagerUsers { get; set; }
        public CompetencyManagerUserModel CompetencyManagerUser { get; set; }
        public int CompetencyTypeSettingDetailCode { get; set; }
    }
}
