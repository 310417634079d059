namespace Models.WorkFlow
{
    /// <summary>
    /// The values a requisition form request mail template can show.
    /// </summary>
    public class RequisitionFormRequestFields
    {
    }
}
