namespace DALTATO.Integration.Extensions
{
    /// <summary>
    /// Privilege ids (SecurityPrivilege rows) of general-ledger screens.
    /// </summary>
    public enum SubSubSystems
    {
        GLJournalHeader = 30401
    }
}
