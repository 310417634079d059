using System.Collections.Generic;

namespace DALTATO.Firebase.Models
{
    /// <summary>
    /// One push message: its title and text, a status the app reads, and the device tokens of the user
    /// it goes to.
    /// </summary>
    public class FirebaseNotificationModel
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public int Status { get; set; }
        public List<string> UserFcmTokenLst { get; set; } = new List<string>();
    }
}
