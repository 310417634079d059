namespace ERPWeb.Middlewares
{
    /// <summary>
    /// The JSON answer of an action that failed with a status (such as the back end's HTTP status)
    /// and the message to show.
    /// </summary>
    public class BooleanResultModel<TStatus> : BooleanResultModel
    {
        public BooleanResultModel(TStatus status, string message)
            : base(false, message)
        {
            Status = status;
        }

        public TStatus Status { get; set; }
    }
}
