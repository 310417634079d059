namespace ERPWeb.Areas.AdminComm.ViewModels
{
    /// <summary>
    /// Kinds of an authority, as CommonHelper.GetAuthorityKinds lists them: the chief executive
    /// and the administrative communication authority.
    /// </summary>
    public enum AuthorityKind
    {
        Ceo = 1,
        AU = 2,
    }
}
