/*
 * Declares the generic data-access contract for archive entities. It covers lookup by key and
 * language, listing by language, and adds, edits and removals of single entities or batches.
 */
using System.Collections.Generic;
using Models.Base;

namespace BLL.Archive
{
    public interface IArchiveRepository<TEntity, in TK> where TEntity : class
    {
        TEntity GetById(TK id, Languages languageId);
        IEnumerable<TEntity> GetAll(Languages languageId);
        void Add(TEntity entityModel);
        void AddRange(IEnumerable<TEntity> entitiesModels);
        void Edit(TEntity entityModel);
        void Remove(TK id);
        void RemoveRange(IEnumerable<TEntity> entitiesModels);
    }
}
