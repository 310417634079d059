/*
 * Maintains an evaluation type element category and its detail rows, which are stored in a second
 * repository keyed by EvaluationTypeElementCategoryCode. Add inserts the category as given, and
 * Remove deletes it by id through the category repository only. Edit updates the category and then
 * rebuilds its details.
 */
using Domain.Appraisal.DomainModels;
using DALTATOArchitectureBase.Domain.Repositories;
using DALTATOArchitectureBase.Domain.Services;

namespace Domain.Appraisal.Services
{
    public class EvaluationTypeElementCategoryDomainService : IEvaluationTypeElementCategoryDomainService, IDomainService
    {
        private readonly IRepository<EvaluationTypeElementCategory> _repository;
        private readonly IRepository<EvaluationTypeElementCategoryDetail> _evaluationTypeElementCategoryDetailRepository;

        public EvaluationTypeElementCategoryDomainService(
            IRepository<EvaluationTypeElementCategory> repository,
            IRepository<EvaluationTypeElementCategoryDetail> evaluationTypeElementCategoryDetailRepository)
        {
            _repository = repository;
            _evaluationTypeElementCategoryDetailRepository = evaluationTypeElementCategoryDetailRepository;
        }

        public void Add(EvaluationTypeElementCategory entity)
        {
            _repository.Insert(entity);
        }

        /// <summary>
        /// Details are replaced, not merged. Every stored detail with this category code is deleted
        /// before the entity's current list is inserted, so the delete must come first; the reverse
        /// order would remove the rows just inserted.
        /// </summary>
        public void Edit(EvaluationTypeElementCategory entity)
        {
            _repository.Update(entity);
            _evaluationTypeElementCategoryDetailRepository.Delete(
                p => p.EvaluationTypeElementCategoryCode == entity.EvaluationTypeElementCategoryCode);
            _evaluationTypeElementCategoryDetailRepository.Insert(entity.EvaluationTypeElementCategoryDetails);
        }

        public void Remove(int id)
        {
            _repository.Delete(id);
        }
    }
}
