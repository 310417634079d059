/*
 * Unit of work that hands an AppraisalContext to the base UnitOfWork and adds no members.
 */
using DAL.Appraisal.DbModel;
using Domain.Appraisal;
using DALTATOInfrastructureBase.Uow;

namespace DAL.Appraisal
{
    public class AppraisalUoW : UnitOfWork, IAppraisalUoW
    {
        public AppraisalUoW(AppraisalContext context)
            : base(context)
        {


        }
    }
}
