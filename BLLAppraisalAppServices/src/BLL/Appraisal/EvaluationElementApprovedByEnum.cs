namespace BLL.Appraisal
{
    /// <summary>
    /// EvaluationTypeEmployeeElement.ApprovedByTypeCode when the manager sets the final elements
    /// himself (3; the employee's opinion is 1 and his final agreement 2).
    /// </summary>
    public enum EvaluationElementApprovedByEnum
    {
        Manager = 3
    }
}
