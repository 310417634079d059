/*
 * Implements IRepository over a List so that domain services can run in tests without a database.
 * Queries run as LINQ to Objects over Rows, and Insert and Delete change Rows at once. Update
 * leaves Rows as they are and only appends to Updated. The key function given at construction
 * decides which rows GetById and Delete by id match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DALTATOArchitectureBase.Domain.Repositories;

namespace Kernel.Tests
{
    /// <summary>
    /// A repository over a list, so the domain services run without a database; Update records
    /// the entities it was given.
    /// </summary>
    internal class InMemoryRepository<TEntity> : IRepository<TEntity> where TEntity : class
    {
        /// <summary>
        /// Reads the integer key of a row, for example c =&gt; c.CurveCode.
        /// </summary>
        private readonly Func<TEntity, int> _key;
        public readonly List<TEntity> Rows = new List<TEntity>();
        public readonly List<TEntity> Updated = new List<TEntity>();

        public InMemoryRepository(Func<TEntity, int> key, params TEntity[] rows)
        {
            _key = key;
            Rows.AddRange(rows);
        }

        public string DbConnectionString => null;
        public IQueryable<TEntity> GetAll() => Rows.AsQueryable();
        /// <summary>
        /// The include selectors are ignored, since the rows are already whole objects in memory.
        /// </summary>
        public IQueryable<TEntity> GetAllIncluding(params Expression<Func<TEntity, object>>[] propertySelectors) => GetAll();
        public List<TEntity> GetAllList(Expression<Func<TEntity, bool>> predicate) => GetAll().Where(predicate).ToList();
        public IQueryable<TEntity> Get(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] propertySelectors) => GetAll().Where(predicate);
        /// <summary>
        /// SingleOrDefault throws when two rows share a key, and gives null when none matches.
        /// </summary>
        public TEntity GetById(int id) => Rows.SingleOrDefault(r => _key(r) == id);
        public TEntity Single(Expression<Func<TEntity, bool>> predicate) => GetAll().Single(predicate);
        public TEntity FirstOrDefault(Expression<Func<TEntity, bool>> predicate) => GetAll().FirstOrDefault(predicate);
        public bool Any(Expression<Func<TEntity, bool>> predicate) => GetAll().Any(predicate);
        public int Count(Expression<Func<TEntity, bool>> predicate) => GetAll().Count(predicate);
        public void Insert(TEntity entity) => Rows.Add(entity);
        public void Insert(IEnumerable<TEntity> entities) => Rows.AddRange(entities);
        /// <summary>
        /// Rows keeps its entry, and the entity is only recorded for the assertions.
        /// </summary>
        public void Update(TEntity entity) => Updated.Add(entity);
        /// <summary>
        /// Throws, so a service that calls it fails the test.
        /// </summary>
        public void InsertOrUpdate(IEnumerable<TEntity> entities) => throw new NotSupportedException();
        public void Delete(int id) => Rows.RemoveAll(r => _key(r) == id);
        public void Delete(TEntity entity) => Rows.Remove(entity);
        /// <summary>
        /// The expression is compiled into a delegate so that List.RemoveAll can run it.
        /// </summary>
        public void Delete(Expression<Func<TEntity, bool>> predicate) => Rows.RemoveAll(new Predicate<TEntity>(predicate.Compile()));
    }
}
