namespace Models.PMS
{
    /// <summary>
    /// The JSON answer of a save or delete: whether it succeeded and the message to show.
    /// </summary>
    public class MessageModel
    {
        public MessageModel(bool succeeded, string message)
        {
            Succeeded = succeeded;
            Message = message;
        }

        public bool Succeeded { get; set; }
        public string Message { get; set; }
    }
}
