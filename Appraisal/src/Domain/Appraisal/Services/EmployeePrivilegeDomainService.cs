/*
 * Adds, updates and deletes SupervisorPrivilegeSection rows by passing each call directly to the
 * single injected repository, with no validation and no related rows touched. Remove deletes the
 * row whose key is the int it is given.
 */
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using Domain.Appraisal.DomainModels;

namespace Domain.Appraisal.Services
{
    public class EmployeePrivilegeDomainService : IEmployeePrivilegeDomainService
    {
        private readonly IRepository<SupervisorPrivilegeSection> _repository;

        public EmployeePrivilegeDomainService(IRepository<SupervisorPrivilegeSection> repository)
        {
            _repository = repository;
        }

        public void Add(SupervisorPrivilegeSection entity)
        {
            _repository.Insert(entity);
        }

        public void Edit(SupervisorPrivilegeSection entity)
        {
            _repository.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
