/*
 * Adds, updates and deletes appraisal element groups by passing each call straight to the single
 * injected repository, with no child rows and no checks. Remove hands its int key directly to the
 * repository's Delete.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class AppraisalElementGroupDomainService : IAppraisalElementGroupDomainService
    {
        private readonly IRepository<AppraisalElementGroup> _repository;

        public AppraisalElementGroupDomainService(IRepository<AppraisalElementGroup> repository)
        {
            _repository = repository;
        }

        public void Add(AppraisalElementGroup entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(AppraisalElementGroup entity)
        {
            _repository.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
