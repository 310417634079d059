namespace Models.Base
{
    /// <summary>
    /// Marks a model whose old and new values are written to the audit log.
    /// </summary>
    public interface IAuditModel
    {
    }
}
