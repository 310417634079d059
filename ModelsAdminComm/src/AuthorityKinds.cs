namespace Models.AdminComm
{
    /// <summary>
    /// Kinds of an authority, as CommonHelper.GetAuthorityKinds lists them: the chief executive,
    /// the administrative communication (AC) authority and the others.
    /// </summary>
    public enum AuthorityKinds
    {
        AdminComm = 2,
    }
}
