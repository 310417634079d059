namespace Models.AdminComm
{
    /// <summary>
    /// Kinds of an authority as the employee correspondence screens name them: Communication is the
    /// administrative communication authority (AuthorityKinds.AdminComm).
    /// </summary>
    public enum AuthorityType
    {
        Communication = 2
    }
}
