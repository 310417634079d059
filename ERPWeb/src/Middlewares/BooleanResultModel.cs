namespace ERPWeb.Middlewares
{
    /// <summary>
    /// The JSON answer of an action: whether it succeeded and the message to show.
    /// </summary>
    public class BooleanResultModel
    {
        public BooleanResultModel(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
