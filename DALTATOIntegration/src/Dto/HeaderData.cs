namespace DALTATO.Integration.Dto
{
    /// <summary>
    /// Values the integration manager sends as headers besides the session's: the request type of the
    /// work-flow screen that makes the calls.
    /// </summary>
    public class HeaderData
    {
        public int RequestTypeCode { get; set; }

        public static HeaderData CreateHeaderData(int requestType)
        {
            return new HeaderData { RequestTypeCode = requestType };
        }
    }
}
