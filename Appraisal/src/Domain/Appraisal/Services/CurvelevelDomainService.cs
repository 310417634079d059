/*
 * Adds, updates and deletes single Appraisallevel records through one repository, with no child
 * rows involved. Remove takes the record's id.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class CurvelevelDomainService : ICurvelevelDomainService, IDomainService
    {
        private readonly IRepository<Appraisallevel> _repository;

        public CurvelevelDomainService(IRepository<Appraisallevel> repository)
        {
            _repository = repository;
        }


        public void Add(Appraisallevel entity)
        {
            _repository.Insert(entity);
        }
        public void Edit(Appraisallevel entity)
        {
            _repository.Update(entity);
        }


        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
