namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Form ids of the appraisal screens that are checked as SystemTools.SystemFormEnum.
    /// </summary>
    public static class SystemTools
    {
        public enum SystemFormEnum
        {
            EmployeeEvaluationStatus = 10301,
            EmployeeEvaluationStatus_AllEmployeesAreFreeToManage = 10302,
            EmployeeEvaluationStatus_Save = 10303,
            EmployeeEvaluationStatus_Caculate = 10304,
            EmployeeEvaluationStatusReport = 10305,
            EvaluationCategoryNotesReport = 10306,
            EvaluationPresidentsReport = 10307
        }
    }
}
