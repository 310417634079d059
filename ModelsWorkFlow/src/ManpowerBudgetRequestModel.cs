namespace Models.WorkFlow
{
    /// <summary>
    /// The manpower budget request part of a master request: the budget year and month.
    /// </summary>
    public class ManpowerBudgetRequestModel
    {
        public short PYear { get; set; }
        public byte Period { get; set; }
    }
}
