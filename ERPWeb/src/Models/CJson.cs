namespace ERPWeb.WebModels
{
    /// <summary>
    /// The JSON answer of an action: whether it succeeded and its message.
    /// </summary>
    public class CJson<TSuccess, TMessage>
    {
        public CJson(TSuccess success, TMessage message)
        {
            this.success = success;
            this.message = message;
        }

        public TSuccess success { get; set; }
        public TMessage message { get; set; }
    }
}
