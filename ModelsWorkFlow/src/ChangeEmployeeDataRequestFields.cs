namespace Models.WorkFlow
{
    /// <summary>
    /// The values a change employee data request mail template can show.
    /// </summary>
    public class ChangeEmployeeDataRequestFields
    {
    }
}
