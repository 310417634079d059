using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOInfrastructureBase.Contexts;

namespace DALTATOInfrastructureBase.Repositories
{
    /// <summary>
    /// The repository of one entity set of a context, on Entity Framework. Reads run on the set;
    /// Insert, Update and Delete only stage the change in the context, which the unit of work's
    /// Commit saves.
    /// </summary>
    public class Repository<TEntity, TKey> : IRepository<TEntity, TKey> where TEntity : class
    {
        protected Repository(DbContextBase context)
        {
            Context = context;
            Table = context.Set<TEntity>();
        }

        protected DbContextBase Context { get; }

        protected DbSet<TEntity> Table { get; }

        /// <summary>
        /// The connection string of the context, for queries run outside Entity Framework.
        /// </summary>
        public string DbConnectionString => Context.ConnectionString;

        public IQueryable<TEntity> GetAll()
        {
            return Table;
        }

        public IQueryable<TEntity> GetAllIncluding(params Expression<Func<TEntity, object>>[] propertySelectors)
        {
            IQueryable<TEntity> query = Table;
            foreach (var propertySelector in propertySelectors ?? new Expression<Func<TEntity, object>>[0])
            {
                query = query.Include(propertySelector);
            }
            return query;
        }

        public List<TEntity> GetAllList(Expression<Func<TEntity, bool>> predicate)
        {
            return Table.Where(predicate).ToList();
        }

        public IQueryable<TEntity> Get(Expression<Func<TEntity, bool>> predicate, params Expression<Func<TEntity, object>>[] propertySelectors)
        {
            return GetAllIncluding(propertySelectors).Where(predicate);
        }

        /// <summary>
        /// The entity with the key, or null.
        /// </summary>
        public TEntity GetById(TKey id)
        {
            return Table.Find(id);
        }

        public TEntity Single(Expression<Func<TEntity, bool>> predicate)
        {
            return Table.Single(predicate);
        }

        public TEntity FirstOrDefault(Expression<Func<TEntity, bool>> predicate)
        {
            return Table.FirstOrDefault(predicate);
        }

        public bool Any(Expression<Func<TEntity, bool>> predicate)
        {
            return Table.Any(predicate);
        }

        public int Count(Expression<Func<TEntity, bool>> predicate)
        {
            return Table.Count(predicate);
        }

        public void Insert(TEntity entity)
        {
            Table.Add(entity);
        }

        public void Insert(IEnumerable<TEntity> entities)
        {
            Table.AddRange(entities);
        }

        /// <summary>
        /// Marks the entity as changed. When the context already tracks another instance with
        /// the same key, that instance takes the entity's values.
        /// </summary>
        public void Update(TEntity entity)
        {
            var entry = Context.Entry(entity);
            if (entry.State == EntityState.Detached)
            {
                var tracked = FindTracked(entity);
                if (tracked != null)
                {
                    Context.Entry(tracked).CurrentValues.SetValues(entity);
                    return;
                }
                Table.Attach(entity);
            }
            entry.State = EntityState.Modified;
        }

        public void InsertOrUpdate(IEnumerable<TEntity> entities)
        {
            foreach (var entity in entities.ToList())
            {
                if (EntityKeys.IsKeyUnset(Context, entity))
                {
                    Insert(entity);
                }
                else
                {
                    Update(entity);
                }
            }
        }

        /// <summary>
        /// Removes the entity with the key; nothing happens when there is none.
        /// </summary>
        public void Delete(TKey id)
        {
            var entity = Table.Find(id);
            if (entity != null)
            {
                Table.Remove(entity);
            }
        }

        public void Delete(TEntity entity)
        {
            if (Context.Entry(entity).State == EntityState.Detached)
            {
                entity = FindTracked(entity) ?? Table.Attach(entity);
            }
            Table.Remove(entity);
        }

        public void Delete(Expression<Func<TEntity, bool>> predicate)
        {
            Table.RemoveRange(Table.Where(predicate).ToList());
        }

        private TEntity FindTracked(TEntity entity)
        {
            var keyProperties = EntityKeys.KeyPropertiesOf<TEntity>(Context);
            return Table.Local.FirstOrDefault(local =>
                keyProperties.All(p => Equals(p.GetValue(local), p.GetValue(entity))));
        }
    }
}
