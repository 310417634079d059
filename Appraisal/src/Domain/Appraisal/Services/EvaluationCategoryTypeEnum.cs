namespace Domain.Appraisal.Services
{
    /// <summary>
    /// Whom an evaluation category has the employee evaluate, by the codes of Appraisal.CategoryType
    /// (1 managers, 2 subordinates, 3 and 4 colleagues of the same or of another department).
    /// </summary>
    public enum EvaluationCategoryTypeEnum
    {
        PresidentsEvaluation = 1,
        SubordinatesEvaluation = 2,
        ColleaguesOfSameDepartment = 3,
        ColleaguesOfOtherDepartments = 4
    }
}
