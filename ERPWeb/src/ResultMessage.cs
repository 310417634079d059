namespace ERPWeb
{
    /// <summary>
    /// The pair an action returns as JSON (whether it succeeded and the message to show), as g holds it.
    /// </summary>
    public class ResultMessage<T1, T2> : g<T1, T2>
    {
        public ResultMessage(T1 isSucceeded, T2 msg)
            : base(isSucceeded, msg)
        {
        }
    }
}
