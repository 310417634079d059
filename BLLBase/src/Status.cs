namespace BLL.Base
{
    /// <summary>
    /// The approval state of a request (the byte the request rows keep), and the answer a screen sends back
    /// after a save: whether it succeeded and the message to show, as { status, message }.
    /// </summary>
    public class Status
    {
        public const byte Pending = 0;
        public const byte NotSpecified = Pending;
        public const byte Pendding = Pending;
        public const byte Approve = 1;
        public const byte Approved = Approve;
        public const byte Reject = 2;

        public Status(bool status, string message)
        {
            this.status = status;
            this.message = message;
        }

        public bool status { get; }
        public string message { get; }
    }
}
