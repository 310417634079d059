namespace DALTATO.Integration
{
    /// <summary>
    /// The body a back end sends for one of its own (custom) exceptions: the status to report and the
    /// message as title.
    /// </summary>
    public class ErrorResponse
    {
        public int Status { get; set; }
        public string Title { get; set; }
    }
}
