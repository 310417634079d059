namespace BLL.Archive
{
    /// <summary>
    /// An archive repository of entities keyed by int.
    /// </summary>
    public interface IArchiveRepository<TEntity> : IArchiveRepository<TEntity, int> where TEntity : class
    {
    }
}
