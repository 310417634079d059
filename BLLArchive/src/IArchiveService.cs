/*
 * Declares the contract that archive services build on, with the outcome of each call kept in
 * OperationResult. It also declares a unit of work whose Commit returns an int, which the services
 * store as that outcome.
 */
using System.Collections.Generic;
using Models.Base;
using DALTATOArchitectureBase.Paging;

namespace BLL.Archive
{
    public interface IArchiveService<TEntity, in TK> where TEntity : class
    {
        TEntity GetById(TK id, Languages languageId);
        IEnumerable<TEntity> GetAll(Languages languageId);
        void Save(TEntity entityModel);
        void Remove(TK id);
        int OperationResult { get; set; }
    }

    public interface IArchiveUoW
    {
        int Commit();
    }
}
