namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check PrivilegeLevels (from 41331).
    /// </summary>
    public enum PrivilegeLevels
    {
        ViewPromotionRequest = 41331,
        AddPromotionRequest = 41332,
        EditPromotionRequest = 41333,
        SavePromotionRequest = 41334,
        DeletePromotionRequest = 41335,
        CancelPromotionRequest = 41336,
        EmployeePromotionsCalculationSalariesFromAppraisal = 41337,
    }
}
