namespace ERPWeb.Areas.Base.Controllers
{
    /// <summary>
    /// Privilege ids of the screens that check a ScreenEnum.
    /// </summary>
    public static class ScreenEnum
    {
        public const int CommitteeSignature = 46003; // value not given by the first commit
    }
}
