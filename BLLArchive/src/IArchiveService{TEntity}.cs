namespace BLL.Archive
{
    /// <summary>
    /// An archive service of entities keyed by int.
    /// </summary>
    public interface IArchiveService<TEntity> : IArchiveService<TEntity, int> where TEntity : class
    {
    }
}
