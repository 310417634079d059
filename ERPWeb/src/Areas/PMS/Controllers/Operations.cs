namespace ERPWeb.Areas.PMS.Controllers
{
    /// <summary>
    /// Privilege ids of the appraisal goal objective screen (from 43121).
    /// </summary>
    public enum Operations
    {
        ManageAppraisalGoalObjective = 43121,
        AddEditAppraisalGoalObjective = 43122,
        EditAppraisalGoalObjective = 43123,
        SettingAppraisalGoalObjective = 43124,
        DeleteAppraisalGoalObjective = 43125,
    }
}
