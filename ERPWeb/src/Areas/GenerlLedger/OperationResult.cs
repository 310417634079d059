namespace ERPWeb.Areas.GenerlLedger
{
    /// <summary>
    /// The reply of a ledger screen's save or delete, as JSON: whether it succeeded and its message.
    /// </summary>
    public class OperationResult
    {
        public OperationResult(bool success, string message)
        {
            Success = success;
            Message = message;
        }

        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
