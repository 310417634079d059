namespace Models.PMS
{
    /// <summary>
    /// The values a monitor employees KPI mail template can show.
    /// </summary>
    public class MonitorEmployeesKPIFields
    {
    }
}
