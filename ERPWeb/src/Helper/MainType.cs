namespace ERPWeb.Helper
{
    /// <summary>
    /// The MainType of a master request as the screens compare it: 0 the request itself (still the
    /// creator's draft while no one signed it); a cancel request is above it.
    /// </summary>
    public static class MainType
    {
        public const int MainRequest = 0;
        public const int Draft = MainRequest;
        public const int Request = MainRequest;
        public const int Normal = MainRequest;
        public const int Promotion = MainRequest;
        public const int Cancel = 1;
    }
}
