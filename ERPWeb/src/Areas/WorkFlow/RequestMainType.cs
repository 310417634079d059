namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// The MainType of a request as the screens compare it: 0 the request itself (filed from the
    /// center), 1 the request that cancels another.
    /// </summary>
    public static class RequestMainType
    {
        public const int Add = 0;
        public const int Normal = Add;
        public const int Request = Add;
        public const int Saved = Add;
        public const int FromCenter = Add;
        public const int Operation = Add;
        public const int Cancel = 1;
        public const int CancelConfirm = Cancel;
    }
}
