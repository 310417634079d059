using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DALTATOArchitectureBase.Domain.Repositories
{
    /// <summary>
    /// Data access to one entity set by key. Insert, Update and Delete only stage the change; the
    /// unit of work's Commit saves it.
    /// </summary>
    public interface IRepository<TEntity, TKey> where TEntity : class
    {
        IQueryable<TEntity> GetAll();

        /// <summary>Every entity, with the given navigation properties loaded.</summary>
        IQueryable<TEntity> GetAllIncluding(params Expression<Func<TEntity, object>>[] propertySelectors);

        List<TEntity> GetAllList(Expression<Func<TEntity, bool>> predicate);

        /// <summary>The entities the predicate matches, with the given navigation properties loaded.</summary>
        IQueryable<TEntity> Get(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] propertySelectors);

        TEntity GetById(TKey id);

        TEntity Single(Expression<Func<TEntity, bool>> predicate);

        TEntity FirstOrDefault(Expression<Func<TEntity, bool>> predicate);

        bool Any(Expression<Func<TEntity, bool>> predicate);

        int Count(Expression<Func<TEntity, bool>> predicate);

        void Insert(TEntity entity);

        void Insert(IEnumerable<TEntity> entities);

        void Update(TEntity entity);

        /// <summary>Inserts the entities whose key is not set yet and updates the others.</summary>
        void InsertOrUpdate(IEnumerable<TEntity> entities);

        void Delete(TKey id);

        void Delete(TEntity entity);

        void Delete(Expression<Func<TEntity, bool>> predicate);
    }

    /// <summary>
    /// A repository of an entity keyed by int.
    /// </summary>
    public interface IRepository<TEntity> : IRepository<TEntity, int> where TEntity : class
    {
        string DbConnectionString { get; }
    }
}
