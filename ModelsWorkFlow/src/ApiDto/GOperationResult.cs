namespace Models.WorkFlow.ApiDto
{
    /// <summary>
    /// The outcome of a screen's save or delete as it is returned to the page: success and its message.
    /// </summary>
    public class GOperationResult
    {
        public GOperationResult(bool isSucceded, string message)
        {
            IsSucceded = isSucceded;
            Message = message;
        }

        public bool IsSucceded { get; set; }
        public string Message { get; set; }
    }
}
