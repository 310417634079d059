/*
 * Adds, updates and deletes SupervisorPrivilegeEmployee rows by handing each entity or int key
 * straight to the single injected repository. No related rows are touched, and nothing is checked
 * before the repository is called.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class SupervisorPrivilegeEmployeeDomainService : ISupervisorPrivilegeEmployeeDomainService
    {
        private readonly IRepository<SupervisorPrivilegeEmployee> _repository;

        public SupervisorPrivilegeEmployeeDomainService(IRepository<SupervisorPrivilegeEmployee> repository)
        {
            _repository = repository;
        }

        public void Add(SupervisorPrivilegeEmployee entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(SupervisorPrivilegeEmployee entity)
        {
            _repository.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
