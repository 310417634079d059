namespace ERPWeb.Areas.Appraisal.Controllers
{
    /// <summary>
    /// Stage of Appraisal.NotifEvaluationStage (which says whether HR is told as well) that asks
    /// the managers to create the elements.
    /// </summary>
    public enum SettingNotificationStage
    {
        ApprovalEvaluationElements = 1
    }
}
