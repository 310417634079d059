namespace Models.WorkFlow
{
    /// <summary>
    /// The values a new section/department request mail template can show.
    /// </summary>
    public class NewSectionDepartRequestFields
    {
    }
}
