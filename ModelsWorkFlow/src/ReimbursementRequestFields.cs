namespace Models.WorkFlow
{
    /// <summary>
    /// The values a reimbursement request mail template can show.
    /// </summary>
    public class ReimbursementRequestFields
    {
    }
}
