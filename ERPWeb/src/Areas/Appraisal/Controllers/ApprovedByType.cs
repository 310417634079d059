namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// EvaluationTypeEmployeeElement.ApprovedByTypeCode set by the final approval screen: HR (4),
    /// after the employee (1), his final agreement (2) and the manager (3).
    /// </summary>
    public enum ApprovedByType
    {
        HR = 4
    }
}
