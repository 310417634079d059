/*
 * Persists employee evaluations and their categories through injected repositories. Add, Edit,
 * EditEvaluationCategory and Remove pass the entity or key straight to the matching repository.
 * RemoveRange deletes a set of evaluations together with their category rows and the item rows
 * under those categories, working from the deepest rows up.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;
using System.Collections.Generic;
using System.Linq;

namespace Domain.Appraisal.Services
{
    public class EmployeeEvaluationDomainService : IEmployeeEvaluationDomainService
    {
        private readonly IRepository<EmployeeEvaluation> _repository;
        private readonly IRepository<EmployeeEvaluationCategory> _repositoryEvaluationCategory;
        private readonly IRepository<EmployeeEvaluationItem> _repositoryEvaluationItem;


        public EmployeeEvaluationDomainService(IRepository<EmployeeEvaluation> repository,
            IRepository<EmployeeEvaluationCategory> repositoryEvaluationCategory,
            IRepository<EmployeeEvaluationItem> repositoryEvaluationItem)
        {
            _repository = repository;
            _repositoryEvaluationCategory = repositoryEvaluationCategory;
            _repositoryEvaluationItem = repositoryEvaluationItem;
        }

        public void Add(EmployeeEvaluation entity)
        {
            _repository.Insert(entity);

        }

        public void Edit(EmployeeEvaluation entity)
        {
            _repository.Update(entity);
        }

        public void EditEvaluationCategory(EmployeeEvaluationCategory entity)
        {
            _repositoryEvaluationCategory.Update(entity);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }

        public void RemoveRange(List<int> idz)
        {
            // The category codes have to be read before the categories are deleted, because the
            // category delete below removes the rows this query finds. Example: idz [7] with
            // categories 10 and 11 under evaluation 7 gives [10, 11]. An empty idz matches
            // nothing, so nothing is deleted.
            var lstEvaluationCategoryCode = _repositoryEvaluationCategory.GetAll().Where(p => idz.Contains(p.EmployeeEvaluationCode)).Select(p => p.EmployeeEvaluationCategoryCode).ToList();
            _repositoryEvaluationItem.Delete(p => lstEvaluationCategoryCode.Contains(p.EmployeeEvaluationCategoryCode));
            _repositoryEvaluationCategory.Delete(p => idz.Contains(p.EmployeeEvaluationCode));
            // Evaluations are deleted last, after the item and category rows that refer to them.
            _repository.Delete(p => idz.Contains(p.EmployeeEvaluationCode));
        }


    }
}
