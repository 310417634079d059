namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// The body of a failure described by a title (problem details).
    /// </summary>
    public class ObjectResultResponse
    {
        public string Title { get; set; }
    }
}
