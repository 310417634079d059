namespace Models.WorkFlow
{
    /// <summary>
    /// The values a new employees request mail template can show.
    /// </summary>
    public class NewEmployeesRequestFields
    {
    }
}
