namespace Models.WorkFlow
{
    /// <summary>
    /// The values a vehicle request mail template can show.
    /// </summary>
    public class VehicleRequestFields
    {
    }
}
