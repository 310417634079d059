namespace Models.WorkFlow
{
    /// <summary>
    /// The values a salary advance request mail template can show.
    /// </summary>
    public class SalaryAdvanceRequestRequestFields
    {
    }
}
