/*
 * Evaluation notification parts: EvaluationResults (1) and HrUsersAndDepartmentEmployeesResult
 * (2).
 */
namespace Models.Common
{
    public enum NotificationExpressEvaluationElements
    {
        EvaluationResults = 1,
        HrUsersAndDepartmentEmployeesResult = 2
    }
}
