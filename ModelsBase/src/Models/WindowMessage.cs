namespace Models
{
    /// <summary>
    /// A message shown by the shared message view, in the page or in a pop-up window.
    /// </summary>
    public class WindowMessage
    {
        public string Message { get; set; }

        /// <summary>
        /// The window to close or refresh when the message is shown in a pop-up.
        /// </summary>
        public string WindowName { get; set; }

        public bool IsPopup { get; set; }
    }
}
