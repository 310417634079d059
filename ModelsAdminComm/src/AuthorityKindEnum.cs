namespace Models.AdminComm
{
    /// <summary>
    /// Kinds of an authority as the feature screens name them: ACAuthority is the administrative
    /// communication authority (AuthorityKinds.AdminComm).
    /// </summary>
    public enum AuthorityKindEnum
    {
        ACAuthority = 2
    }
}
