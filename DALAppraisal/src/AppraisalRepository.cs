/*
 * Two generic repositories bind the base Repository to AppraisalContext. One keeps the key type
 * open and can only be built by a subclass; the other fixes the key to int and implements
 * IRepository.
 */
using System.Linq.Expressions;
using DAL.Appraisal.DbModel;
using Domain.Appraisal;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOInfrastructureBase.Repositories;


namespace DAL.Appraisal
{
    public class AppraisalRepository<TEntity,TKey> : Repository<TEntity, TKey>  where TEntity : class
    {
        protected AppraisalRepository(AppraisalContext context): base(context)
        {
           
        }
    }
    public class AppraisalRepository<TEntity> : Repository<TEntity, int>, IRepository<TEntity> where TEntity : class
    {
        public AppraisalRepository(AppraisalContext context) : base(context)
        {
            
        }

        /// <summary>
        /// Explicit implementation that makes the IRepository contract return the base class's
        /// DbConnectionString unchanged.
        /// </summary>
        string IRepository<TEntity>.DbConnectionString { get { return base.DbConnectionString; } }

    }
}
