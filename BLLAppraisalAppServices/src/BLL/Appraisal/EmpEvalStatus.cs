namespace BLL.Appraisal
{
    /// <summary>
    /// EmployeeEvaluation.Status as the status screen sets it: new (pending, 0) or complete (1).
    /// </summary>
    public enum EmpEvalStatus
    {
        New = 0,
        Complete = 1
    }
}
