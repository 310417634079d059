using System.Data.Entity;
using DALTATOArchitectureBase.Domain.Uow;

namespace DALTATOInfrastructureBase.Uow
{
    /// <summary>
    /// The unit of work over one context: the repositories built on the same context stage their
    /// changes, and Commit saves them all in one SaveChanges (one transaction).
    /// </summary>
    public class UnitOfWork : IUnitOfWork
    {
        private readonly DbContext context;

        public UnitOfWork(DbContext context)
        {
            this.context = context;
        }

        public int Commit()
        {
            return context.SaveChanges();
        }
    }
}
