namespace Models.WorkFlow
{
    /// <summary>
    /// The values a general request mail template can show.
    /// </summary>
    public class GeneralRequestFields
    {
    }
}
