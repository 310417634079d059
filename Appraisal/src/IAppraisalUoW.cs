using DALTATOArchitectureBase.Domain.Uow;

namespace Domain.Appraisal
{
    /// <summary>
    /// The unit of work of the appraisal tables: Commit saves what the appraisal repositories staged.
    /// </summary>
    public interface IAppraisalUoW : IUnitOfWork
    {
    }
}
