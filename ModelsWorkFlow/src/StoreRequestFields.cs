namespace Models.WorkFlow
{
    /// <summary>
    /// The values a store request mail template can show.
    /// </summary>
    public class StoreRequestFields
    {
    }
}
