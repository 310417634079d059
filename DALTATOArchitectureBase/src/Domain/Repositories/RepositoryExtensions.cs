using System.Collections.Generic;

namespace DALTATOArchitectureBase.Domain.Repositories
{
    public static class RepositoryExtensions
    {
        /// <summary>
        /// Stages an update of each entity of the list, as Update does for one.
        /// </summary>
        public static void Update<TEntity, TKey>(this IRepository<TEntity, TKey> repository, IEnumerable<TEntity> entities) where TEntity : class
        {
            foreach (var entity in entities)
                repository.Update(entity);
        }
    }
}
