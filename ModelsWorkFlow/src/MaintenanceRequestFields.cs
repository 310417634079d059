namespace Models.WorkFlow
{
    /// <summary>
    /// The values a maintenance request mail template can show.
    /// </summary>
    public class MaintenanceRequestFields
    {
    }
}
