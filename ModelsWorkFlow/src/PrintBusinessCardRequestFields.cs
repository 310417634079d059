namespace Models.WorkFlow
{
    /// <summary>
    /// The values a print business card request mail template can show.
    /// </summary>
    public class PrintBusinessCardRequestFields
    {
    }
}
