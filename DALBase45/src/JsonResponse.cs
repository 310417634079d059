namespace DAL.Base45
{
    /// <summary>
    /// The success flag and message an action returns as JSON; serialized as "success" and
    /// "message", the names the pages read.
    /// </summary>
    public class JsonResponse
    {
        public JsonResponse(bool success, string message)
        {
            this.success = success;
            this.message = message;
        }

        public bool success { get; set; }

        public string message { get; set; }
    }
}
