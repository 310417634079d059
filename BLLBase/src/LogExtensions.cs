namespace BLL.Base
{
    /// <summary>
    /// LogInterface.WriteLog for callers that write it on the message: message.WriteLog(category, subject, sendMail).
    /// </summary>
    public static class LogExtensions
    {
        public static void WriteLog(this string message, LogInterface.LogCategory category, string subject, bool sendMail)
        {
            LogInterface.WriteLog(message, category, subject, sendMail: sendMail);
        }
    }
}
