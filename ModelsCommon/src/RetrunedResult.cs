namespace Models.Common
{
    /// <summary>
    /// The JSON answer of a save or check action: its result and the message to show.
    /// </summary>
    public class RetrunedResult<T>
    {
        public RetrunedResult(T result, string message = null)
        {
            Result = result;
            Message = message;
        }

        public T Result { get; set; }
        public string Message { get; set; }
    }
}
