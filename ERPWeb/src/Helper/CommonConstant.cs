namespace ERPWeb.Helper
{
    /// <summary>
    /// Names shared by the controllers.
    /// </summary>
    public static class CommonConstant
    {
        /// <summary>
        /// The view shown when the user lacks the privilege of a screen (as DALTATOBaseController.UnAuthorized).
        /// </summary>
        public const string UnAuthorized = "Security/UnAuthorized";
    }
}
