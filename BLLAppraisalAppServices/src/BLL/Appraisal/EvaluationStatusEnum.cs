namespace BLL.Appraisal
{
    /// <summary>
    /// EmployeeEvaluation.Status of an evaluation that is done and closed (1; open is 0).
    /// </summary>
    public enum EvaluationStatusEnum
    {
        Closed = 1
    }
}
