namespace ERPWeb.Areas.WorkFlow.Controllers
{
    /// <summary>
    /// Privilege ids of the workflow screens that check Privilege (from 41371).
    /// </summary>
    public static class Privilege
    {
        public const int PromotionRequestSignature = 41371;
        public const int PromotionRequestSignature_Save = 41372;
        public const int PromotionRequestSignature_Details = 41373;
    }
}
