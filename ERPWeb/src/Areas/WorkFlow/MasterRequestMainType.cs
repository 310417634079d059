namespace ERPWeb.Areas.WorkFlow
{
    /// <summary>
    /// The MainType of a master request as the screens compare it: 0 the request itself.
    /// </summary>
    public static class MasterRequestMainType
    {
        public const int Main = 0;
    }
}
