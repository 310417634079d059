namespace Models.WorkFlow
{
    /// <summary>
    /// The values an air ticket request mail template can show.
    /// </summary>
    public class AirTicketRequestFields
    {
    }
}
