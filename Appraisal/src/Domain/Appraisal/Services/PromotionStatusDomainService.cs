/*
 * Adds, updates and deletes promotion status records through a single repository, one entity at a
 * time. Remove works from the record's id.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class PromotionStatusDomainService : IPromotionStatusDomainService,IDomainService
    {
        private readonly IRepository<PromotionStatus> _repository;

        public PromotionStatusDomainService(IRepository<PromotionStatus> repository)
        {
            _repository = repository;
        }


        public void Add(PromotionStatus entity)
        {
            _repository.Insert(entity);
        }


        public void Edit(PromotionStatus entity)
        {
            _repository.Update(entity);
        }


        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
