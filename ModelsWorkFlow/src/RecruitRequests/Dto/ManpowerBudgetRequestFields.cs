namespace Models.WorkFlow.RecruitRequests.Dto
{
    /// <summary>
    /// The values a manpower budget request mail template can show.
    /// </summary>
    public class ManpowerBudgetRequestFields
    {
    }
}
