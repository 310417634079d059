namespace Models.WorkFlow
{
    /// <summary>
    /// The values a housing employee request mail template can show.
    /// </summary>
    public class HousingEmployeeRequestFields
    {
    }
}
