namespace DAL.WorkFlow
{
    /// <summary>
    /// The MainType of a promotion request that cancels another.
    /// </summary>
    public enum PromotionRequestMainTypes
    {
        CancelPromotionRequest = 1
    }
}
