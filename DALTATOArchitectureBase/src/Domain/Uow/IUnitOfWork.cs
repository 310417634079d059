namespace DALTATOArchitectureBase.Domain.Uow
{
    /// <summary>
    /// Saves the changes the repositories staged, as one transaction.
    /// </summary>
    public interface IUnitOfWork
    {
        /// <summary>Saves the staged changes and returns the number of rows written.</summary>
        int Commit();
    }
}
