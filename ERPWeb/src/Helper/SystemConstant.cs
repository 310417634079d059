namespace ERPWeb.Helper
{
    /// <summary>
    /// Constants of the system as the screens name them.
    /// </summary>
    public static class SystemConstant
    {
        /// <summary>
        /// The request types the follow-up screen deals with, by the ids of <see cref="Models.Base.RequestType"/>.
        /// </summary>
        public enum RequestType
        {
            ResigntionRequest = Models.Base.RequestType.ResignationRequest,
            CombinedVacationRequest = Models.Base.RequestType.CombinedVacationRequest
        }
    }
}
