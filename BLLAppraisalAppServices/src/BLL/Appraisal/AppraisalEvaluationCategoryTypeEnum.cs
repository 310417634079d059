namespace BLL.Appraisal
{
    /// <summary>
    /// Category types (Appraisal.CategoryType) whose evaluators are limited by the evaluation
    /// type's setup: a supervisor evaluates colleagues of his own department (3), a manager
    /// colleagues of the related departments (4).
    /// </summary>
    public enum AppraisalEvaluationCategoryTypeEnum
    {
        Supervisor = 3,
        Manager = 4
    }
}
